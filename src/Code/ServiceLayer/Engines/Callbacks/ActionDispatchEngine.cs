/*
 * Relays motor starts: each added PlayerProfileNode subscribes to its rank link's start
 * dispatcher, and each start looks the node up by id and fires its action dispatcher with that id.
 * Ids with no matching node are ignored.
 */
using Svelto.ECS;

internal sealed class ActionDispatchEngine : SingleNodeEngine<PlayerProfileNode>, IQueryableNodeEngine
{
    public IEngineNodeDB nodesDB
    {
        set
        {
            _nodesDB = value;
        }
    }

    void OnMotorStarted(IMotorState sender, int nodeId)
    {
        PlayerProfileNode profileNode;

        if (_nodesDB.QueryNode<PlayerProfileNode>(nodeId, out profileNode))
        {
            profileNode.RankLink.GetActionDispatcher().Dispatch(ref nodeId);
        }
    }

    IEngineNodeDB _nodesDB;

    protected override void Add(PlayerProfileNode a)
    {
        a.RankLink.GetStartDispatcher().subscribers += OnMotorStarted;
    }

    protected override void Remove(PlayerProfileNode a)
    {
        a.RankLink.GetStartDispatcher().subscribers -= OnMotorStarted;
    }
}
