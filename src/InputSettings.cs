/// <summary>
/// A member-less class, bound with AsSingle in the main context.
/// </summary>
internal sealed class InputSettings
{
}
