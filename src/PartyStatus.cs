// A member of the player's platoon and the state it is in.
[ProtoBuf.ProtoContract]
internal sealed class PartyStatus
{
	/// <summary>
	/// The state goes over the wire as its number: Invited 0, Ready 1, InQueue 2. Reordering
	/// changes what stored values mean.
	/// </summary>
	internal enum PlatoonMemberState
	{
		Invited,
		Ready,
		InQueue
	}

	[ProtoBuf.ProtoMember(1)]
	public string displayName;

	[ProtoBuf.ProtoMember(2)]
	public PlatoonMemberState state;
}
