/// <summary>
/// Item kinds, with NotAWeapon first so it is the default value zero.
/// </summary>
internal enum ItemCategory
{
	NotAWeapon,
	LaserCannon,
	RocketLauncher,
	Chaingun,
	ShieldModule
}
