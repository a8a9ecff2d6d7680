/*
 * An AI bot's entity view: three fields are typed AIAgentData and the fourth is its auto-heal
 * interface.
 */
using Svelto.ECS;

namespace Simulation.SinglePlayer
{
	internal sealed class AIAgentDataComponentsNode : NodeWithID
	{
		public AIAgentData aiBotIdData;

		public IAutoRegenHealDataComponent autoRegenHealDataComponent;

		public AIAgentData aiMovementData;

		public AIAgentData aiEquippedWeaponComponent;
	}
}
