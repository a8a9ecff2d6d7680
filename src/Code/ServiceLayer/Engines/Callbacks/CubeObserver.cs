using System;
using System.Collections.Generic;
using Svelto.Observer;
using Svelto.Observer.IntraNamespace;

// Hands out one shared observable of each kind, so every observer of an event watches the same source.
internal sealed class ObserverFactory
{
	private readonly Dictionary<Type, object> _observables = new Dictionary<Type, object>();

	public T GetObservable<T>() where T : class, new()
	{
		object observable;
		if (!_observables.TryGetValue(typeof(T), out observable))
			_observables[typeof(T)] = observable = new T();
		return (T)observable;
	}
}

// Dispatched with a machine id when its cubes must be awarded at once.
internal sealed class CubeObservable : Observable<int>
{
}

internal sealed class CubeObserver : Observer<int>
{
	public CubeObserver(ObserverFactory factory) : base(factory.GetObservable<CubeObservable>())
	{
	}
}
