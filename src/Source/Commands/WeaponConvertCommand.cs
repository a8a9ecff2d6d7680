// A weapon hit to play and log: how long into the weapon's cycle it landed.
internal sealed class WeaponConvertCommand
{
	public float timer;
}
