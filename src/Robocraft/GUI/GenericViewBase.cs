using Svelto.SignalChain;
using UnityEngine;

namespace Robocraft.GUI
{
	// Base of the game's GUI views: a named view that sends messages down to its components and inner views, and hands its
	// controller the messages meant for it, sent down to its name or bubbled up from the components inside it.
	internal abstract class GenericViewBase : MonoBehaviour, IChainListener
	{
		public string viewName;

		public void SetViewName(string name)
		{
			viewName = name;
		}

		public void DispatchGenericMessage(GenericComponentMessage message)
		{
			new SignalChain(transform).DeepBroadcast(message);
		}

		// From a component or view inside this one: to the controller, then on up to the views around it.
		public void BubbleMessageUp(object message)
		{
			OnMessage(message);
			GenericViewBase outer = transform.parent == null ? null : transform.parent.GetComponentInParent<GenericViewBase>();
			if (outer != null)
				outer.BubbleMessageUp(message);
		}

		public void Listen<T>(T message)
		{
			GenericComponentMessage generic = message as GenericComponentMessage;
			if (generic == null || generic.IsFor(viewName))
				OnMessage(message);
		}

		protected abstract void OnMessage(object message);
	}
}
