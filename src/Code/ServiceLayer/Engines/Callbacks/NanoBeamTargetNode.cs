/*
 * NanoBeamWeapon implements every interface below, and its entity descriptor builds this node from
 * that weapon, so each field refers to the same cube.
 */
using Svelto.ECS;
using UnityEngine;

internal sealed class NanoBeamTargetNode : NodeWithID
{
	public IWeaponActiveComponent activeComponent;
	public IWeaponDisabledComponent disabledComponent;
	public IWeaponOwnerComponent ownerComponent;
	public IWeaponMuzzleComponent muzzleComponent;
	public IWeaponAimComponent aimComponent;
	public IWeaponRangeComponent rangeComponent;
}

internal interface IWeaponActiveComponent { bool IsActive(); }
internal interface IWeaponDisabledComponent { bool IsDisabled(); }
internal interface IWeaponOwnerComponent { bool IsLocalPlayer(); }
internal interface IWeaponMuzzleComponent { Transform[] GetMuzzles(); }
internal interface IWeaponAimComponent { Vector3 GetAimPoint(); }
/// <summary>
/// How far GetAimPoint reaches along the first muzzle's forward direction.
/// </summary>
internal interface IWeaponRangeComponent { float maxRange { get; } }
