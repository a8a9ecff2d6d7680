/*
 * Entity node grouping an item float property, a slot holder, an owning AmmoPart and an inventory
 * reference.
 */
using Svelto.ECS;

sealed class ItemSlotNode : NodeWithID
{
    public IFloatProperty Item;
    public IFloatHolder Slot;
    public AmmoPart Owner;
    public InventoryRef Inventory;
}
