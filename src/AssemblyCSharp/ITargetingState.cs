/*
 * Contract holding settable targeting state: a targeting flag, target id, level, TargetType,
 * target Transform and target position. It also exposes a list of target colliders.
 */
using Services.Simulation;
using Svelto.ES.Legacy;
using UnityEngine;
using Simulation;
using Loot;

internal interface ITargetingState
{
    bool IsTargeting();

    void SetTargeting(bool targeting);

    int GetTargetId();

    void SetTargetId(int targetId);

    int GetLevel();

    void SetLevel(int level);

    Simulation.Hardware.Weapons.TargetType GetTargetType();

    void SetTargetType(Simulation.Hardware.Weapons.TargetType targetType);

    Transform GetTargetTransform();

    void SetTargetTransform(Transform targetTransform);

    Vector3 GetTargetPosition();

    void SetTargetPosition(Vector3 targetPosition);

    /// <summary>
    /// The collider list is the only member without a setter, so it is reached only through this
    /// getter.
    /// </summary>
    Svelto.DataStructures.FasterList<Collider> GetTargetColliders();
}
