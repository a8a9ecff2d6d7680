/// <summary>
/// An enum whose single member, Command, has the value zero.
/// </summary>
internal enum CommandIds
{
	Command
}
