/// <summary>
/// Kind of chat channel; its int value travels to and from the chat server.
/// </summary>
internal enum ChannelPrivacy
{
	Public,
	Private,
	Battle
}
