using System;
using Svelto.Command;

// Starts the session's battle clock.
internal sealed class BattleStartCommand : ICommand
{
	public void Execute()
	{
		// UTC, so elapsed time does not shift with the local time zone.
		SessionState.StartTime = DateTime.UtcNow;
	}
}
