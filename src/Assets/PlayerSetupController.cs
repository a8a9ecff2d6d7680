// The player's setup in the garage: finished once the start-up sequence has handed the garage to the player.
internal sealed class PlayerSetupController
{
	internal bool finished;

	/// <summary>
	/// Only ever sets the flag; nothing here clears it again.
	/// </summary>
	public void Finish()
	{
		finished = true;
	}
}
