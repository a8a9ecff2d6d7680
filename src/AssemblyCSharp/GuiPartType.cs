/// <summary>
/// An enum with no named values; zero is its only default.
/// </summary>
internal enum GuiPartType
{
}
