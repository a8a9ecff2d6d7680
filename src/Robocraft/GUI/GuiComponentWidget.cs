using UnityEngine;

namespace Robocraft.GUI
{
	// Placed by the scene on a widget that the GUI's controllers know by name: when it wakes, the widget is made a generic
	// component of its kind (an input a text entry, else a button), named as its object.
	internal sealed class GuiComponentWidget : MonoBehaviour
	{
		void Awake()
		{
			GUIComponentType type = GetComponent<UIInput>() != null ? GUIComponentType.TextEntry : GUIComponentType.Button;
			GuiComponentLogic logic = new GuiComponentFactory().__n59cb269d25c7ff2cbf32a8bc(type, null, gameObject, false).kme;
			logic.__n74e2200b286b326831ffd91d(name);
			logic.__n8a148658b13a7e6974fe20ee();
		}
	}
}
