/// <summary>
/// Declares no members, so it serves only as a type.
/// </summary>
internal interface PhysicsComponent
{
}
