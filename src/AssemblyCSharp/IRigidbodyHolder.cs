/*
 * Contract with a getter and a setter for a Unity Rigidbody.
 */
using Robocraft.GUI;
using Simulation.Loot;
using UnityEngine;

internal interface IRigidbodyHolder
{
    Rigidbody GetRigidbody();

    void SetRigidbody(Rigidbody rigidbody);
}
