// A button of the weapon order bar: the item it holds, or none.
internal sealed class WeaponReorderButton
{
	public readonly ButtonState buttonState;
	public readonly int itemDescriptorKey;

	public WeaponReorderButton(int itemKey)
	{
		itemDescriptorKey = itemKey;
		// Item key 0 marks an empty button; any other key is a weapon.
		buttonState = itemKey == 0 ? ButtonState.Empty : ButtonState.Weapon;
	}

	internal enum ButtonState
	{
		Empty,
		Weapon
	}
}
