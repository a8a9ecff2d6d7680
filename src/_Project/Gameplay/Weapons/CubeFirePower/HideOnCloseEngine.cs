/*
 * Hides an entity's GameObject whenever its bool-state source notifies. Each OwnerNode subscribes
 * when added and unsubscribes when removed. The handler looks the node up by sender ID and does
 * not inspect the state value itself.
 */
using Svelto.ECS;
using UnityEngine;

internal sealed class HideOnCloseEngine : SingleNodeEngine<OwnerNode>, IEngine, IQueryableNodeEngine
{
    private IEngineNodeDB _nodesDB;

    public HideOnCloseEngine()
    {
    }

    public IEngineNodeDB GetNodesDatabase()
    {
        return _nodesDB;
    }

    public IEngineNodeDB nodesDB
    {
        set
        {
            _nodesDB = value;
        }
    }

    protected override void Add(OwnerNode _object)
    {
        _object.stateSource.GetDispatcher().subscribers += OnStateChanged;
    }

    protected override void Remove(OwnerNode _object)
    {
        _object.stateSource.GetDispatcher().subscribers -= OnStateChanged;
    }

    private void OnStateChanged(IBoolStateSource _, int senderID)
    {
        OwnerNode node = GetNodesDatabase().QueryNode<OwnerNode>(senderID);
        // SetActive(false) is called only when the object is active in the hierarchy, so an object
        // hidden by an inactive parent is not touched.
        if (node.transformComponent.T.gameObject.activeInHierarchy)
        {
            node.transformComponent.T.gameObject.SetActive(false);
        }
    }
}
