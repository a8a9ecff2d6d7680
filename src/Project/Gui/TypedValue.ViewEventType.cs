partial struct TypedValue
{
	// What a chat view event says: the channel shown changed, the player is adding or removing a channel, or the channels changed.
	internal enum ViewEventType
	{
		ChannelChanged,
		Adding,
		Removing,
		Selected,
		ChannelsUpdated
	}
}
