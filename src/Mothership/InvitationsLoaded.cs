/*
 * Carries the invitations that were loaded; the constructor keeps the given array itself, not a
 * copy.
 */
namespace Mothership
{
	internal sealed class InvitationsLoaded
	{
		public readonly Invitation[] invitations;

		public InvitationsLoaded(Invitation[] invitations)
		{
			this.invitations = invitations;
		}
	}
}
