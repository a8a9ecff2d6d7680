using System.Collections.Generic;

// The player's answers to the invitations: accepted or not, by inviter.
internal sealed class CommandArgs
{
	public Dictionary<string, bool> InvitationResponses;
}
