using Robocraft.GUI;
using UnityEngine;

namespace Mothership.GUI.Social
{
	// A section (tab) of the clan screen, driven by its section presenter: the messages of its components go to the presenter,
	// and the social messages it bubbles up reach the social screens around it.
	internal abstract class ClanSectionViewBase : GenericViewBase
	{
		BaseClanSectionsDispatcher dispatcher;

		public void InjectController(BaseClanSectionsDispatcher clanSectionsDispatcher)
		{
			dispatcher = clanSectionsDispatcher;
		}

		protected override void OnMessage(object message)
		{
			if (message is GenericComponentMessage)
				dispatcher.HandleGenericMessage((GenericComponentMessage)message);
			else if (!(message is SocialMessage))
				dispatcher.HandleMessage(message);
		}
	}

	// The player's own clan (or one looked at): its members, join requests, invitations to other clans and avatar.
	internal sealed class YourClanView : ClanSectionViewBase
	{
		public GenericListComponent membersList;
		public GenericListComponent requestsList;
		public GenericListComponent invitationsList;
		public UITexture clanAvatar;
	}
}
