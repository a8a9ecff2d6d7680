/// <summary>
/// Node that adds a single float-list provider field to ExtraNodeBase.
/// </summary>
internal sealed class ExtraNode : ExtraNodeBase
{
    public IFloatListProvider extra;
}
