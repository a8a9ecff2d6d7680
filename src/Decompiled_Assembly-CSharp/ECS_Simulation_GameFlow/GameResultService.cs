using Simulation;

// How the battle ended, once it has.
internal sealed class GameResultService
{
	internal GameStateResult? result;

	public void wql(GameStateResult gameResult)
	{
		result = gameResult;
	}
}
