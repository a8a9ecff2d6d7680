/*
 * An immutable value holding one shot's starting position, rotation and velocity, the item
 * descriptor, ownership, hit and behaviour flags, and an optional rigidbody, group and identifier.
 * Its three constructors each fill a different subset of these fields. Each one chains to this(),
 * so every field a constructor skips keeps its default value.
 */
using Simulation;
using Svelto.ECS;
using UnityEngine;
using Simulation.Hardware.Weapons;

struct ShotParameters
{
    /// <summary>
    /// Sets every field except Group, which stays 0. HasCollision defaults to true and Identifier
    /// to 0 unless id is passed.
    /// </summary>
    public ShotParameters(TargetType targetType, ItemDescriptor item, bool isPlayerOwned, bool isHit, bool isFriendly, Vector3 position, Quaternion rotation, Vector3 velocity, bool isCritical = false, bool isAerial = false, bool isMine = false, bool isSilent = false, Rigidbody body = null, int id = 0, bool hasCollision = true, bool ignoreWalls = false) : this()
    {
        Position = position;
        Rotation = rotation;
        Velocity = velocity;
        Item = item;
        IsPlayerOwned = isPlayerOwned;
        IsFriendly = isFriendly;
        IsHit = isHit;
        IsAerial = isAerial;
        IsMine = isMine;
        IsSilent = isSilent;
        IsCritical = isCritical;
        Body = body;
        TargetType = targetType;
        HasCollision = hasCollision;
        IgnoreWalls = ignoreWalls;
        Identifier = id;
    }
        
    /// <summary>
    /// Takes a group instead of an id, so Identifier stays 0. HasCollision is never assigned here
    /// and stays false, though the first constructor defaults it to true.
    /// </summary>
    public ShotParameters(int group, TargetType targetType, ItemDescriptor item, bool isPlayerOwned, bool isHit, bool isFriendly, Vector3 position, Quaternion rotation, Vector3 velocity, bool isCritical = false, bool isAerial = false, bool isMine = false, bool isSilent = false, Rigidbody body = null, bool ignoreWalls = false) : this()
    {
        Group = group;
        Position = position;
        Rotation = rotation;
        Velocity = velocity;
        Item = item;
        IsPlayerOwned = isPlayerOwned;
        IsFriendly = isFriendly;
        IsHit = isHit;
        IsAerial = isAerial;
        IsMine = isMine;
        IsSilent = isSilent;
        IsCritical = isCritical;
        Body = body;
        TargetType = targetType;
        IgnoreWalls = ignoreWalls;
    }

    /// <summary>
    /// Sets only position, rotation, velocity and group. Every flag stays false, Body stays null,
    /// and Item and TargetType keep their default values.
    /// </summary>
    public ShotParameters(int group,
        Vector3 position,
        Quaternion rotation,
        Vector3 velocity) : this()
    {
        Position = position;
        Rotation = rotation;
        Velocity = velocity;
        Group = group;
    }

    /// <summary>
    /// All fields are readonly, so they can be set only in a constructor.
    /// </summary>
    public readonly Vector3 Position;
    public readonly Quaternion Rotation;
    public readonly Vector3 Velocity;

    public readonly bool IsAerial;
    public readonly bool IsMine;

    public readonly Rigidbody Body;

    public readonly TargetType TargetType;

    public readonly ItemDescriptor Item;

    public readonly bool IsPlayerOwned;
    public readonly bool IsFriendly;
    public readonly bool IsHit;
    public readonly bool IsCritical;
    public readonly bool IsSilent;

    public readonly int Group;

    public readonly bool HasCollision;

    public readonly bool IgnoreWalls;

    public readonly int Identifier;
}
