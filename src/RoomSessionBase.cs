internal interface IRoomSession
{
}

// A chat room the player is in; the settings a room was made with are read by no one here.
internal abstract class RoomSessionBase
{
	protected RoomSessionBase(string name, bool optionA, bool optionB, bool optionC, string textA, bool optionD, string textB, ChannelPrivacy privacy)
	{
	}

	/// <summary>
	/// Rooms refuse reconnecting unless a subclass overrides this.
	/// </summary>
	public virtual bool AllowsReconnect()
	{
		return false;
	}
}

internal static class RoomConfig
{
	public const string CustomRoomName = "CustomRoom";
}
