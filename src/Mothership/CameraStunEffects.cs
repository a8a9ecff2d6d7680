using Svelto.ECS;
using UnityEngine;

// On the local player's camera: the image effect scripts it runs and the sound it plays while the player's machine is
// stunned. Its entity gives the stun effects engine the local player's node.
internal sealed class CameraStunEffects : MonoBehaviour, ICameraStunComponent, IEntityDescriptorHolder
{
	public Behaviour[] effectsScripts = new Behaviour[0];
	public GameObject stunSound;

	public bool enableEffectsScripts { set { foreach (Behaviour script in effectsScripts) script.enabled = value; } }

	public GameObject cameraStunSoundObject { get { return stunSound; } }

	public EntityDescriptor BuildDescriptorType(object[] extraImplementors) { return new LocalPlayerEntityDescriptor(new object[] { this }); }
}

internal sealed class LocalPlayerEntityDescriptor : EntityDescriptor
{
	public LocalPlayerEntityDescriptor(object[] implementors) : base(new INodeBuilder[] { new NodeBuilder<LocalPlayerNode>() }, implementors) { }
}
