/*
 * An enum for a game result with one member, Won, whose value is zero.
 */
namespace Simulation
{
	internal enum GameStateResult
	{
		Won
	}
}
