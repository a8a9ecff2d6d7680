using Simulation.Hardware.Weapons;
using Svelto.ECS;
using UnityEngine;

// A nano beam weapon cube: whether it is active or disabled, its muzzles, and where it aims (its first muzzle's line, out to its range).
internal sealed class NanoBeamWeapon : BaseWeaponMonoBehaviour, IWeaponActiveComponent, IWeaponDisabledComponent, IWeaponOwnerComponent, IWeaponMuzzleComponent, IWeaponAimComponent, IWeaponRangeComponent, IEntityDescriptorHolder
{
	public Transform[] muzzles;
	public bool active;
	public bool disabled;

	public float maxRange { get; set; }

	public bool IsActive() { return active; }

	public bool IsDisabled() { return disabled; }

	public bool IsLocalPlayer() { return isLocalPlayer; }

	public Transform[] GetMuzzles() { return muzzles; }

	public Vector3 GetAimPoint() { return muzzles[0].position + muzzles[0].forward * maxRange; }

	public EntityDescriptor BuildDescriptorType(object[] extraImplementors) { return new NanoBeamEntityDescriptor(new object[] { this }); }
}

internal sealed class NanoBeamEntityDescriptor : EntityDescriptor
{
	public NanoBeamEntityDescriptor(object[] implementors) : base(new INodeBuilder[] { new NodeBuilder<NanoBeamTargetNode>() }, implementors) { }
}
