/*
 * Node carrying a single NodeState field alongside the ID inherited from NodeWithID.
 */
using Svelto.ECS;

internal sealed class PlayerStateNode : NodeWithID
{
    public NodeState stateData;

    public PlayerStateNode()
    {
    }
}
