using System;
using System.Collections.Generic;
using Svelto.DataStructures;

abstract class WeakActionPublisher<T0> : abz<WeakAction<T0>>
{
    protected WeakActionPublisher()
    { }

    public void Subscribe(Provider provider, Action<T0> @delegate, Action<Exception> onException)
    {
        mlh(provider, new WeakAction<T0>(@delegate), onException);
    }

    public void Broadcast(T0 value)
    {
        IEnumerator<WeakAction<T0>> services = mli().GetEnumerator();
        while (services.MoveNext())
        {
            services.Current.Invoke(value);
        }
    }
}
