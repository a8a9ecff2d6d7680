using Robocraft.GUI;
using UnityEngine;

namespace Mothership.GUI.Party
{
	// The invite-to-party popup: the name field and send button (GUI components), and an error line. Its messages go to its
	// controller, which also checks each frame it is shown for a click outside it.
	internal sealed class InvitePlayerToPartyGuiView : GenericViewBase
	{
		public UILabel errorLabel;
		InvitePartyController controller;

		public void InjectController(InvitePartyController invitePartyController)
		{
			controller = invitePartyController;
		}

		// Opens beside the party slot clicked.
		public void Show(GameObject slot)
		{
			transform.position = slot.transform.position;
			gameObject.SetActive(true);
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}

		public void ShowNoErrorMsg()
		{
			errorLabel.gameObject.SetActive(false);
		}

		public void DisplayErrorMsg(string error)
		{
			errorLabel.text = error;
			errorLabel.gameObject.SetActive(true);
		}

		void Update()
		{
			controller.CheckOutsideClick();
		}

		protected override void OnMessage(object message)
		{
			controller.OnMessage(message);
		}
	}
}
