/*
 * An interface with no members, so any class can implement it.
 */
namespace Simulation.SinglePlayer.Rewards
{
	internal interface IAIScoreComponent
	{
	}
}
