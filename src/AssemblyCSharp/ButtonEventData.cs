/// <summary>
/// Declares no members; an instance holds nothing to read or set.
/// </summary>
internal sealed class ButtonEventData
{
}
