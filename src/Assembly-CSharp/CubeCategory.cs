/// <summary>
/// Numbered from 0 in order: Chassis, Cosmetic, Weapon, Module, Movement.
/// </summary>
internal enum CubeCategory
{
	Chassis,
	Cosmetic,
	Weapon,
	Module,
	Movement
}
