/*
 * PlayerTargetEntityDescriptor builds this node from a PlayerTarget, which fills this field.
 */
using Svelto.ECS;

internal sealed class PlayerTargetNode : NodeWithID
{
	public PlayerTarget playerTargetGameObjectComponent;
}
