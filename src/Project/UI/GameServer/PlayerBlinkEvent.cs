// The network "player blinked" event: whether the player blinked and who.
internal sealed class PlayerBlinkEvent
{
	/// <summary>
	/// Filled by whoever builds the event, and read by NetworkPlayerBlinkCommand.
	/// </summary>
	public bool blinked;
	public int playerId;
}
