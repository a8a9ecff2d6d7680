using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;

// Base of the Photon event handlers: the code of the event handled, the hook that reads it, and the observers it notifies.
internal abstract class PhotonEventPublisher<T> : IBattleEventHandler
{
	readonly List<T> observers = new List<T>();
	/// <summary>
	/// scopes[i] is the provider observers[i] came from. Both lists change together and stay the
	/// same length.
	/// </summary>
	readonly List<Provider> scopes = new List<Provider>();

	public abstract int GetHandledEventCode();

	protected abstract void HandleEvent(EventData eventData);

	void IBattleEventHandler.HandleEvent(EventData eventData)
	{
		HandleEvent(eventData);
	}

	// Adds an observer; the provider is the scope it subscribes from.
	internal void AddObserver(Provider provider, T observer, Action<Exception> onException)
	{
		observers.Add(observer);
		scopes.Add(provider);
	}

	// Drops the observers added from a scope.
	internal void RemoveObservers(Provider provider)
	{
		// Goes backward so a removal does not skip the next item.
		for (int i = observers.Count - 1; i >= 0; i--)
			if (scopes[i] == provider)
			{
				observers.RemoveAt(i);
				scopes.RemoveAt(i);
			}
	}

	protected IEnumerable<T> GetObservers()
	{
		return observers.ToArray();
	}
}
