using Simulation;

// How the battle ended, once it has.
internal sealed class GameResultService
{
	/// <summary>
	/// Null until SetResult is called; being nullable keeps "no result yet" apart from every real
	/// result.
	/// </summary>
	internal GameStateResult? result;

	public void SetResult(GameStateResult gameResult)
	{
		result = gameResult;
	}
}
