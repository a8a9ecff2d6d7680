/// <summary>
/// An empty sealed class with no fields, methods or state.
/// </summary>
internal sealed class ProfileService
{
}
