/*
 * The local player's node: its camera stun component switches effect scripts and exposes the stun
 * sound object.
 */
using Svelto.ECS;
using UnityEngine;

internal sealed class LocalPlayerNode : NodeWithID
{
    public ICameraStunComponent cameraStunComponent;
}

internal interface ICameraStunComponent
{
    bool enableEffectsScripts { set; }
    GameObject cameraStunSoundObject { get; }
}
