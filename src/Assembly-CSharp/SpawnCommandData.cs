// A machine spawned in the battle: the player it belongs to.
internal sealed class SpawnCommandData
{
	readonly int playerId;

	public SpawnCommandData(int playerId)
	{
		this.playerId = playerId;
	}

	public int GetPlayerId()
	{
		return playerId;
	}
}
