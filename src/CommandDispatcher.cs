/// <summary>
/// Sends a named event, tagged with a CommandIds value, through a dispatcher.
/// </summary>
internal interface CommandDispatcher
{
	void SendEvent(CommandIds config, string eventName);
}
