/*
 * What a weapon hit: a player, a team base or a fusion tower.
 */
namespace Simulation.Hardware.Weapons
{
	internal enum TargetType
	{
		Player,
		TeamBase,
		FusionTower
	}
}
