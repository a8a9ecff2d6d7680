// A button of the weapon order bar: the item it holds, or none.
internal sealed class WeaponReorderButton
{
	public readonly dzf buttonState;
	public readonly int itemDescriptorKey;

	public WeaponReorderButton(int itemKey)
	{
		itemDescriptorKey = itemKey;
		buttonState = itemKey == 0 ? dzf.Empty : dzf.Weapon;
	}

	internal enum dzf
	{
		Empty,
		Weapon
	}
}
