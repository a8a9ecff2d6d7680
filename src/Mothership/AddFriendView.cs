using UnityEngine;

namespace Mothership
{
	// The add-friend panel: the widgets its GUI components are built from, and its controller.
	internal sealed class AddFriendView : MonoBehaviour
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
	}
}
