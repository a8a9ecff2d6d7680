using UnityEngine;

namespace Robocraft.GUI
{
	// Placed by the scene on a widget that the GUI's controllers know by name: when it wakes, the widget is made a generic
	// component of its kind (an input a text entry, else a button), named as its object.
	internal sealed class GuiComponentWidget : MonoBehaviour
	{
		void Awake()
		{
			// Named after its object before Initialize, so its events carry that name. Anything
			// without a UIInput becomes a button.
			GUIComponentType type = GetComponent<UIInput>() != null ? GUIComponentType.TextEntry : GUIComponentType.Button;
			GuiComponentLogic logic = new GuiComponentFactory().Build(type, null, gameObject, false).logic;
			logic.SetName(name);
			logic.Initialize();
		}
	}
}
