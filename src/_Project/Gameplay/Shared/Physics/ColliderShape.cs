/// <summary>
/// An abstract class that declares no members of its own.
/// </summary>
internal abstract class ColliderShape
{
}
