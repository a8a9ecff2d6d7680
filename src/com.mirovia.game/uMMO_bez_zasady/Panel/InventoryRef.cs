internal interface InventoryRef
{
}
