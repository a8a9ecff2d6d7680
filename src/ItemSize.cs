/// <summary>
/// Item sizes from Tiny to Mega; NotAWeapon, value zero, is the default.
/// </summary>
internal enum ItemSize
{
	NotAWeapon,
	Tiny,
	Small,
	Medium,
	Large,
	Huge,
	Mega
}
