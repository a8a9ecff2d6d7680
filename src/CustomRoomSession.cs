/*
 * Room session for custom rooms that passes all its settings to RoomSessionBase and allows
 * reconnecting.
 */
using System.Runtime.CompilerServices;

internal sealed class CustomRoomSession : RoomSessionBase, IRoomSession
{
	public CustomRoomSession(string name, bool optionA, bool optionB, bool optionC, string textA, bool optionD, string textB, ChannelPrivacy privacy) : base(name, optionA, optionB, optionC, textA, optionD, textB, privacy)
	{
	}

	[SpecialName]
	public string GetChannelName()
	{
		// The channel name comes from RoomConfig.CustomRoomName, not from the name passed to the
		// constructor.
		return RoomConfig.CustomRoomName;
	}

	[SpecialName]
	public override bool AllowsReconnect()
	{
		return true;
	}
}
