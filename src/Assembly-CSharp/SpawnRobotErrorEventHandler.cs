/*
 * Handles the single-player SpawnRobotError event by broadcasting an empty string. The event data
 * is not read.
 */
using ExitGames.Client.Photon;
using SinglePlayerServiceLayer.Photon;

internal sealed class SpawnRobotErrorEventHandler : PlayerEventHandler<string>, IBattleEventHandler, IEventHandler<string>, IInternalSinglePlayerEventsEngine
{
	public SpawnRobotErrorEventHandler()
	{
	}

	public override SinglePlayerEventCode GetEventCode()
	{
		return SinglePlayerEventCode.SpawnRobotError;
	}

	protected override void HandleEvent(EventData eventData)
	{
		string eventMsg = string.Empty;
		base.Broadcast(eventMsg);
	}
}
