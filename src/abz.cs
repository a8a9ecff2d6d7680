using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;

// Base of the Photon event handlers: the code of the event handled, the hook that reads it, and the observers it notifies.
internal abstract class abz<T> : IBattleEventHandler
{
	readonly List<T> observers = new List<T>();
	readonly List<Provider> scopes = new List<Provider>();

	public abstract int __n3b0e03de3cdce1d11ff001b8();

	protected abstract void __n5f808cacc6c539c98c00823f(EventData eventData);

	void IBattleEventHandler.__n5f808cacc6c539c98c00823f(EventData eventData)
	{
		__n5f808cacc6c539c98c00823f(eventData);
	}

	// Adds an observer; the provider is the scope it subscribes from.
	internal void mlh(Provider provider, T observer, Action<Exception> onException)
	{
		observers.Add(observer);
		scopes.Add(provider);
	}

	// Drops the observers added from a scope.
	internal void mlj(Provider provider)
	{
		for (int i = observers.Count - 1; i >= 0; i--)
			if (scopes[i] == provider)
			{
				observers.RemoveAt(i);
				scopes.RemoveAt(i);
			}
	}

	protected IEnumerable<T> mli()
	{
		return observers.ToArray();
	}
}
