/*
 * Contract for adding and removing listeners that receive an int and a bool together.
 */
using System;
using Svelto.ECS.Legacy;

internal interface IIntBoolEvents
{
    void AddListener(Action<int, bool> listener);

    void RemoveListener(Action<int, bool> listener);
}
