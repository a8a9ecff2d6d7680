/*
 * Contract with three listener channels: a plain int, an int with a uint id, and an int
 * completion. Each channel has add and remove methods and a matching raise method.
 */
using Simulation.Loot;
using System;
using Svelto.ES.Legacy;
using UnityEngine;

internal interface IIntEventSource
{
    void AddIntListener(Action<int> listener);

    void RemoveIntListener(Action<int> listener);

    void AddIntUintListener(Action<int, uint> listener);

    void RemoveIntUintListener(Action<int, uint> listener);

    void AddIntCompletedListener(Action<int> listener);

    void RemoveIntCompletedListener(Action<int> listener);

    /// <summary>
    /// The raise methods pair with the channels by signature: RaiseInt with Action&lt;int&gt;,
    /// RaiseIntUint with Action&lt;int, uint&gt;, and RaiseIntCompleted with the completion
    /// listeners.
    /// </summary>
    void RaiseInt(int value);

    void RaiseIntUint(int value, uint id);

    void RaiseIntCompleted(int value);
}
