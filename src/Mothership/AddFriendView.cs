using Robocraft.GUI;
using UnityEngine;

namespace Mothership
{
	// The add-friend panel: the widgets its GUI components are built from, and its controller, to which the components report.
	internal sealed class AddFriendView : GenericViewBase
	{
		public GameObject inviteFriendButton;
		public GameObject closeFriendInvitationButton;
		public GameObject dismissButton;
		public GameObject playerNameTextField;
		public GameObject errorLabel;
		public AddFriendController controller;

		public void InjectController(AddFriendController addFriendController)
		{
			controller = addFriendController;
		}

		protected override void OnMessage(object message)
		{
			if (message is GenericComponentMessage)
				controller.OnMessage((GenericComponentMessage)message);
		}
	}
}
