/// <summary>
/// Holds no fields or methods; instances carry no data at all.
/// </summary>
internal sealed class GuiPartTapInfo
{
}
