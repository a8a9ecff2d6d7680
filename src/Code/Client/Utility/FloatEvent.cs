/*
 * Keeps float listeners in one multicast delegate. Add and remove lock on the instance, and a
 * no-op initial handler keeps Broadcast from invoking null when there are no listeners.
 */
using System;
using System.Runtime.CompilerServices;

sealed class FloatEvent
{
    private Action<float> listeners = value => { };

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddListener(Action<float> listener)
    {
        listeners += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveListener(Action<float> listener)
    {
        listeners -= listener;
    }

    public void Broadcast(float value)
    {
        listeners(value);
    }
}
