using Svelto.ECS;
using UnityEngine;

namespace Simulation.SinglePlayer
{
	// On an AI bot's machine in single player: which player and machine it is, where it is, the weapon kind it fights
	// with and its auto-heal timings.
	internal sealed class AIAgentData : MonoBehaviour, IAutoRegenHealDataComponent, IEntityDescriptorHolder
	{
		public int playerId;

		public int machineId;

		public ItemCategory itemCategory;

		public Vector3 position
		{
			get { return transform.position; }
		}

		public float respawnTime { get; set; }

		public float startAutoHealTime { get; set; }

		public float autoHealRate { get; set; }

		public EntityDescriptor BuildDescriptorType(object[] extraImplementors) { return new AIAgentEntityDescriptor(new object[] { this }); }
	}

	internal sealed class AIAgentEntityDescriptor : EntityDescriptor
	{
		public AIAgentEntityDescriptor(object[] implementors) : base(new INodeBuilder[] { new NodeBuilder<AIAgentDataComponentsNode>() }, implementors) { }
	}
}
