/*
 * Contract with getter and setter pairs for a weapon GameObject, a target id, a level and a
 * WeaponRaycast.
 */
using Simulation.Hardware.Weapons;
using UnityEngine;

internal interface IWeaponSlot
{
    GameObject GetWeaponObject();

    void SetWeaponObject(GameObject weaponObject);

    int GetTargetId();

    void SetTargetId(int targetId);

    int GetLevel();

    void SetLevel(int level);

    WeaponRaycast GetWeaponRaycast();

    void SetWeaponRaycast(WeaponRaycast weaponRaycast);
}
