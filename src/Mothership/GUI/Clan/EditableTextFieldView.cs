using UnityEngine;

namespace Mothership.GUI.Clan
{
	// A text field of the clan screens that the player can edit; its controller is given by the GUI builder.
	internal sealed class EditableTextFieldView : MonoBehaviour
	{
		public EditableTextController controller;

		public void InjectController(EditableTextController editableTextController)
		{
			controller = editableTextController;
		}
	}
}
