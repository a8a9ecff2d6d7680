/// <summary>
/// Immutable entry holding a frame widget, a label string and a menu item value, all fixed at
/// construction.
/// </summary>
internal sealed class PartyMenuEntry
{
    public readonly UIWidget Frame;

    public readonly string Label;

    public readonly PartyPopupMenuItems MenuItems;

    public PartyMenuEntry(UIWidget frameSprite, string itemIconSpriteName, PartyPopupMenuItems equipmentItemType)
    {
        Frame = frameSprite;
        Label = itemIconSpriteName;
        MenuItems = equipmentItemType;
    }
}
