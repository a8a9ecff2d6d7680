/*
 * An interface with no members, so any class can implement it.
 */
namespace Simulation.SinglePlayer.PowerConsumption
{
	internal interface IAIPowerConsumptionComponent
	{
	}
}
