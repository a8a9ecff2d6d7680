/*
 * Holds one entity's model, state query and position references under a single node ID.
 */
using Svelto.ECS;

internal sealed class ActorNode : NodeWithID
{
	public ActorModel ActorModelLink;

	public IStateQuery ActorStateLink;

	public AmmoPart PositionLink;
}
