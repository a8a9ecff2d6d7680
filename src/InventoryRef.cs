/// <summary>
/// Exposes only a settable float range, which cannot be read back.
/// </summary>
internal interface InventoryRef
{
	float range { set; }
}
