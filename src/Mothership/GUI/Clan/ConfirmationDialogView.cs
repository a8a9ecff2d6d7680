using Robocraft.GUI;

namespace Mothership.GUI.Clan
{
	// The clan screens' confirmation dialogue: it hands the GUI messages for it (sent down to its name by the clan screen
	// around it, or bubbled up from its buttons) to its controller.
	internal class ConfirmationDialogView : GenericViewBase
	{
		ConfirmationDialogController _controller;

		public void InjectController(ConfirmationDialogController controller)
		{
			_controller = controller;
		}

		protected override void OnMessage(object message)
		{
			if (message is GenericComponentMessage)
				_controller.OnMessage((GenericComponentMessage)message);
		}
	}
}
