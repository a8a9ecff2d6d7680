// Stand-in for Svelto.Context: the context MonoBehaviour that creates the composition root, and the framework start-up/destruction notifications.
using System.Collections.Generic;
using Svelto.IoC;
using UnityEngine;

namespace Svelto.Context
{
	public interface IWaitForFrameworkInitialization { void OnFrameworkInitialized(); }
	public interface IWaitForFrameworkDestruction { void OnFrameworkDestroyed(); }
	public interface IContextNotifer
	{
		void AddFrameworkInitializationListener(IWaitForFrameworkInitialization obj);
		void AddFrameworkDestructionListener(IWaitForFrameworkDestruction obj);
	}
	public sealed class ContextNotifier : IContextNotifer
	{
		readonly List<IWaitForFrameworkInitialization> _toInitialize = new List<IWaitForFrameworkInitialization>();
		readonly List<IWaitForFrameworkDestruction> _toDestroy = new List<IWaitForFrameworkDestruction>();
		public void AddFrameworkInitializationListener(IWaitForFrameworkInitialization obj) { _toInitialize.Add(obj); }
		public void AddFrameworkDestructionListener(IWaitForFrameworkDestruction obj) { _toDestroy.Add(obj); }
		public void NotifyFrameworkInitialized()
		{
			IWaitForFrameworkInitialization[] listeners = _toInitialize.ToArray();
			_toInitialize.Clear();
			foreach (IWaitForFrameworkInitialization listener in listeners) listener.OnFrameworkInitialized();
		}
		public void NotifyFrameworkDeinitialized()
		{
			IWaitForFrameworkDestruction[] listeners = _toDestroy.ToArray();
			_toDestroy.Clear();
			foreach (IWaitForFrameworkDestruction listener in listeners) listener.OnFrameworkDestroyed();
		}
	}
	// A container that registers the instances it builds with the context's notifications.
	public class ContextContainer : Container
	{
		readonly IContextNotifer _notifier;
		public ContextContainer(IContextNotifer notifier) { _notifier = notifier; }
		protected override void OnInstanceBuilt(object instance)
		{
			if (instance is IWaitForFrameworkInitialization init) _notifier.AddFrameworkInitializationListener(init);
			if (instance is IWaitForFrameworkDestruction destroy) _notifier.AddFrameworkDestructionListener(destroy);
		}
	}
	public interface ICompositionRoot
	{
		void OnContextCreated(UnityContext context);
		void OnContextInitialized();
		void OnContextDestroyed();
	}
	public abstract class UnityContext : MonoBehaviour
	{
		public readonly ContextNotifier contextNotifier = new ContextNotifier();
	}
	// Awake creates the root; Start lets it finish the set-up, then tells the framework listeners; OnDestroy tears down.
	public class UnityContext<T> : UnityContext where T : class, ICompositionRoot, new()
	{
		T _root;
		void Awake() { _root = new T(); _root.OnContextCreated(this); }
		void Start() { _root.OnContextInitialized(); contextNotifier.NotifyFrameworkInitialized(); }
		void OnDestroy() { _root.OnContextDestroyed(); contextNotifier.NotifyFrameworkDeinitialized(); }
	}
}
