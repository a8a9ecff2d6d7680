using System;
using System.Collections.Generic;
using Svelto.ServiceLayer;

// A scope of subscriptions to the social service's events, each event known by the key its handler is bound under (EventHandlerBindings):
// the observers added through the scope are dropped when it is disposed.
internal class Provider : IDisposable
{
	readonly List<Action> unsubscribers = new List<Action>();

	public void Subscribe<TEvent>(Action observer, Action<ServiceBehaviour> onError)
	{
		Add(Handler<TEvent, PhotonEventPublisher<Action>>(), observer);
	}

	public void Subscribe<TEvent, T>(Action<T> observer, Action<ServiceBehaviour> onError)
	{
		// This overload subscribes through a WeakActionPublisher; Dispose tears it down like the
		// others.
		WeakActionPublisher<T> handler = Handler<TEvent, WeakActionPublisher<T>>();
		handler.Subscribe(this, observer, null);
		unsubscribers.Add(() => handler.RemoveObservers(this));
	}

	public void Subscribe<TEvent, T1, T2>(Action<T1, T2> observer, Action<ServiceBehaviour> onError)
	{
		Add(Handler<TEvent, PhotonEventPublisher<Action<T1, T2>>>(), observer);
	}

	public void Dispose()
	{
		// Each unsubscriber removes every observer this scope added to its handler.
		foreach (Action unsubscribe in unsubscribers)
			unsubscribe();
		// Cleared so a second Dispose does nothing.
		unsubscribers.Clear();
	}

	void Add<T>(PhotonEventPublisher<T> handler, T observer)
	{
		handler.AddObserver(this, observer, null);
		unsubscribers.Add(() => handler.RemoveObservers(this));
	}

	static THandler Handler<TEvent, THandler>() where THandler : class
	{
		// A handler bound under another publisher type counts as unbound: the as-cast yields null
		// and this throws.
		THandler handler = EventHandlerBindings.Bound(typeof(TEvent)) as THandler;
		if (handler == null)
			throw new InvalidOperationException("No handler of " + typeof(TEvent).Name + " events is bound");
		return handler;
	}
}
