using Robocraft.GUI;
using UnityEngine;

namespace Mothership.GUI.Clan
{
	// The clan screens' confirmation dialogue: it hands the GUI messages it gets to its controller.
	internal class ConfirmationDialogView : MonoBehaviour
	{
		public string viewName;

		ConfirmationDialogController _controller;

		public void InjectController(ConfirmationDialogController controller)
		{
			_controller = controller;
		}

		public void HandleMessage(GenericComponentMessage message)
		{
			_controller.OnMessage(message);
		}
	}
}
