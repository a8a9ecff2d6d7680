/*
 * Contract holding four current values: a cube type, an item, a byte and an int. Each value has a
 * getter and a setter, and each has its own set of Action listeners that are added and removed
 * separately.
 */
using System;
using Loot;
using Services.Simulation;
using Svelto.ES.Legacy;
using UnityEngine;
using Simulation;

internal interface IEventHub
{
    /// <summary>
    /// Each listener kind takes the same type as one of the stored values: CubeTypeID,
    /// BallisticMetaData, byte or int.
    /// </summary>
    void AddCubeTypeListener(Action<CubeTypeID> listener);

    void RemoveCubeTypeListener(Action<CubeTypeID> listener);

    void AddItemListener(Action<BallisticMetaData> listener);

    void RemoveItemListener(Action<BallisticMetaData> listener);

    void AddByteListener(Action<byte> listener);

    void RemoveByteListener(Action<byte> listener);

    void AddIntListener(Action<int> listener);

    void RemoveIntListener(Action<int> listener);

    void SetCubeType(CubeTypeID cubeTypeId);

    CubeTypeID GetCubeType();

    void SetIntValue(int value);

    int GetIntValue();

    void SetByteValue(byte value);

    byte GetByteValue();

    void SetItem(BallisticMetaData item);

    BallisticMetaData GetItem();
}
