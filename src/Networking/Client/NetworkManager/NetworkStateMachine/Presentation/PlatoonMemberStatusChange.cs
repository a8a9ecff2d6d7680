/// <summary>
/// A platoon member's change of state: the state before it and the state after it.
/// </summary>
internal struct PlatoonMemberStatusChange
{
	public PartyStatus.PlatoonMemberState previousState;
	public PartyStatus.PlatoonMemberState newState;
}
