// What the party member menu offers, as flags that combine.
[System.Flags]
internal enum PartyPopupMenuItems
{
	CancelPendingInvitation = 1,
	RemoveFromParty = 2,
	ChangeAvatar = 4,
	LeaveParty = 8
}
