/*
 * Attaches a hit effect and its sound to a player's rigidbody when that player takes damage.
 * Injected services map the target ID to a node and then to its physics body.
 */
using Fabric;
using Svelto.IoC;
using Simulation.Hardware.Weapons;
using UnityEngine;

internal sealed partial class TargetEffectSpawner : IDependenciesInjectedListener
{
	private PlayerStats2 _targeting;
	private NodeFactory _targetBodies;
	private AudioService _targetIdResolver;
	private GameObjectPool _effectPool;

	[Inject]
	internal PlayerStats2 Targeting {
		private get{ return _targeting; }
		set{ _targeting = value; }
	}

	[Inject]
	internal NodeFactory TargetBodies {
		private get{ return _targetBodies; }
		set{ _targetBodies = value; }
	}

	[Inject]
	internal AudioService TargetIdResolver {
		private get{ return _targetIdResolver; }
		set{ _targetIdResolver = value; }
	}

	[Inject]
	internal GameObjectPool EffectPool {
		private get{ return _effectPool; }
		set{ _effectPool = value; }
	}

	private void OnTargetDamaged(int shooterId, int targetId, int damage, TargetType targetType)
	{
		// Only positive damage to an active target spawns anything. Every lookup here uses
		// TargetType.Player.
		if (damage > 0 && Targeting.IsTargetActive(TargetType.Player, targetId))
		{
			int nodeId = TargetIdResolver.GetNodeId(TargetType.Player, targetId);
			Rigidbody body = TargetBodies.GetRigidbody(TargetType.Player, nodeId);
			GameObject effect = SpawnEffectObject();
			// Parenting makes the effect follow the body. Because centerOfMass is in the body's
			// local space, it serves directly as the local position.
			effect.transform.parent = body.transform;
			effect.transform.localPosition = body.centerOfMass;
			EventManager.Instance.PostEvent(AudioFabricEvent.StringEvents[108], EventAction.PlaySound, effect);
		}
	}
}
