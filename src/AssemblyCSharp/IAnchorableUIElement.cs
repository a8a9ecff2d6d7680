/// <summary>
/// Declares no members, so a class implements it without writing code.
/// </summary>
internal interface IAnchorableUIElement
{
}
