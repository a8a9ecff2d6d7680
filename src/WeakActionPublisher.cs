/*
 * Base class for Photon event publishers whose observers are WeakAction wrappers. Subscribe wraps
 * the given delegate before registering it with the provider and exception handler. Broadcast
 * invokes every observer currently returned by GetObservers with the value.
 */
using System;
using System.Collections.Generic;
using Svelto.DataStructures;

abstract class WeakActionPublisher<T0> : PhotonEventPublisher<WeakAction<T0>>
{
    protected WeakActionPublisher()
    { }

    public void Subscribe(Provider provider, Action<T0> @delegate, Action<Exception> onException)
    {
        // Each subscription creates its own wrapper, so subscribing the same delegate twice
        // registers two observers.
        AddObserver(provider, new WeakAction<T0>(@delegate), onException);
    }

    public void Broadcast(T0 value)
    {
        // The observers are enumerated directly, with no copy.
        IEnumerator<WeakAction<T0>> observers = GetObservers().GetEnumerator();
        while (observers.MoveNext())
        {
            observers.Current.Invoke(value);
        }
    }
}
