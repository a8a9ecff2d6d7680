/*
 * Build adds a GuiComponentView to a widget and links it to new logic. SetName and then Initialize
 * must follow, to name the object and hook up the widget's events. Messages broadcast down the
 * signal chain reach the view's Listen, and the logic acts only on those addressed to its name.
 * Widget events travel the other way, bubbled up through the nearest enclosing GenericViewBase.
 */
using Svelto.SignalChain;
using UnityEngine;

namespace Robocraft.GUI
{
	internal enum GUIComponentType
	{
		Button,
		TextEntry,
		TextLabel
	}

	// What the factory builds: the component's GameObject, its logic and its view.
	internal sealed class GuiComponent
	{
		public readonly GameObject gameObject;
		public readonly GuiComponentLogic logic;
		public readonly GuiComponentView view;

		public GuiComponent(GameObject gameObject, GuiComponentLogic logic, GuiComponentView view)
		{
			this.gameObject = gameObject;
			this.logic = logic;
			this.view = view;
		}
	}

	// Builds a generic GUI component of a type from a widget object (a copy of it when asked), under the given parent.
	internal sealed class GuiComponentFactory
	{
		public GuiComponent Build(GUIComponentType type, Transform parent, GameObject widget, bool copy)
		{
			// Without copy, the widget itself becomes the component.
			GameObject gameObject = copy ? Object.Instantiate(widget) : widget;
			if (parent != null)
				gameObject.transform.SetParent(parent, false);
			GuiComponentView view = gameObject.AddComponent<GuiComponentView>();
			view.logic = new GuiComponentLogic(type, view);
			return new GuiComponent(gameObject, view.logic, view);
		}
	}

	// A generic component's logic: it carries out the messages sent to its name and reports its widget's events to its views.
	internal sealed class GuiComponentLogic
	{
		readonly GUIComponentType type;
		readonly GuiComponentView view;
		string name;

		public GuiComponentLogic(GUIComponentType type, GuiComponentView view)
		{
			this.type = type;
			this.view = view;
		}

		public void SetName(string componentName)
		{
			name = componentName;
		}

		public void Initialize()
		{
			// Initialize copies the name onto the GameObject, so it must follow SetName. Calling
			// it twice adds the handlers twice.
			view.name = name;
			// The UIButton or UIInput must already be on the object, or GetComponent returns null
			// and this throws.
			if (type == GUIComponentType.Button)
				view.GetComponent<UIButton>().onClick.Add(new EventDelegate(() => Report(MessageType.ButtonClicked, null)));
			else if (type == GUIComponentType.TextEntry)
			{
				UIInput input = view.GetComponent<UIInput>();
				// The lambdas read input.value when the event fires, so each message carries the
				// text as it is at that moment.
				input.onChange.Add(new EventDelegate(() => Report(MessageType.TextEntryChanged, new DataContainer(input.value))));
				input.onSubmit.Add(new EventDelegate(() => Report(MessageType.TextEntrySubmitted, new DataContainer(input.value))));
			}
		}

		void Report(MessageType message, DataContainer data)
		{
			// A component with no enclosing GenericViewBase reports nothing.
			GenericViewBase owner = view.GetComponentInParent<GenericViewBase>();
			if (owner != null)
				owner.BubbleMessageUp(new GenericComponentMessage(message, name, string.Empty, data));
		}

		public void HandleMessage(GenericComponentMessage message)
		{
			if (!message.IsFor(name))
				return;
			switch (message.Message)
			{
				// Messages this type cannot act on, such as Enable on a label, or RefreshData on
				// any type, are ignored.
				case MessageType.Show:
				case MessageType.Hide:
					view.gameObject.SetActive(message.Message == MessageType.Show);
					break;
				case MessageType.Enable:
				case MessageType.Disable:
					if (type == GUIComponentType.Button)
						view.GetComponent<UIButton>().isEnabled = message.Message == MessageType.Enable;
					break;
				case MessageType.SetData:
					if (type == GUIComponentType.TextLabel)
						view.GetComponent<UILabel>().text = message.Data.UnpackData<string>();
					break;
				case MessageType.SetFocus:
				case MessageType.SetUnfocus:
					if (type == GUIComponentType.TextEntry)
						view.GetComponent<UIInput>().isSelected = message.Message == MessageType.SetFocus;
					break;
			}
		}
	}

	internal sealed class GuiComponentView : MonoBehaviour, IChainListener
	{
		public GuiComponentLogic logic;

		public void ReparentOnly(Transform parent)
		{
			transform.SetParent(parent, false);
		}

		public void Listen<T>(T message)
		{
			GenericComponentMessage generic = message as GenericComponentMessage;
			if (generic != null)
				logic.HandleMessage(generic);
		}
	}
}
