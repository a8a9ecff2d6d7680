// Stand-in for Svelto.SignalChain: signals sent to the IChainListener components of a Transform hierarchy, or bubbled up to an ancestor.
using UnityEngine;

namespace Svelto.SignalChain
{
	public interface IChainListener { void Listen<T>(T message); }
	public class SignalChain
	{
		readonly Transform _root;
		public SignalChain(Transform root) { _root = root; }
		// To the listeners on the root only.
		public void Send<T>(T message) { foreach (IChainListener listener in _root.gameObject.GetComponents<IChainListener>()) listener.Listen(message); }
		// To the listeners on the root and all its descendants, inactive ones included.
		public void DeepBroadcast<T>(T message) { foreach (IChainListener listener in _root.GetComponentsInChildren<IChainListener>(true)) listener.Listen(message); }
	}
	// Bubbles a signal from a node up to its nearest ancestor (or itself) holding a T component.
	public class BubbleSignal<T>
	{
		readonly Transform _node;
		public BubbleSignal(Transform node) { _node = node; }
		public void TargetedDispatch<M>(M message)
		{
			T target = _node.GetComponentInParent<T>();
			if (target is Component component) new SignalChain(component.transform).Send(message);
		}
	}
}
