/*
 * Builds a graph of nodes, each wrapping one ChunkDamageEntry, with separate lists for children,
 * inputs and outputs, plus a map from each connected node to the ConnectionPoint that joins them.
 * AddConnection records a neighbour as both child and input. SetParent keeps outputs in step by
 * moving this node from the old parent's outputs to the new parent's. Depth is copied from the
 * parent when it is set and is not pushed down to descendants, so UpdateDepth has to be called
 * parent-first after a tree changes. The IsVisited, IsHighlighted and IsLinked flags are public
 * fields that this class never reads.
 */
using System.Collections.Generic;
using Svelto.DataStructures;

internal sealed class ConnectionNode
{
    private FasterList<ConnectionNode> _children;
    private FasterList<ConnectionNode> _inputs;
    private FasterList<ConnectionNode> _outputs;
    private List<ConnectionPoint> _connectionPoints;
    private Dictionary<ConnectionNode, ConnectionPoint> _connections;
    private ConnectionNode _parent;
    public bool IsVisited;
    public bool IsHighlighted;
    public bool IsLinked;
    private ChunkDamageEntry _nodeData;
    private int _depth;

    public ConnectionNode()
    {
        _outputs = new FasterList<ConnectionNode>(ConnectionNodeSettings.GetInitialCapacity());
        _children = new FasterList<ConnectionNode>(ConnectionNodeSettings.GetInitialCapacity());
        _inputs = new FasterList<ConnectionNode>(ConnectionNodeSettings.GetInitialCapacity());
        _connections = new Dictionary<ConnectionNode, ConnectionPoint>();
    }

    public ChunkDamageEntry GetNodeData()
    {
        return _nodeData;
    }

    public void SetNodeData(ChunkDamageEntry nodeData)
    {
        _nodeData = nodeData;
        // Connection points are taken from the entry's cube info at this moment, and
        // GetConnectionPoints returns null until this method has been called.
        _connectionPoints = _nodeData.GetCubeInfo().connectionPoints;
    }

    public ConnectionNode GetParent()
    {
        return _parent;
    }

    public void SetParent(ConnectionNode parent)
    {
        if (_parent != null)
        {
            _parent.RemoveOutput(this);
        }

        _parent = parent;

        if (_parent != null)
        {
            // Depth is one more than the parent's at the time of the call, so a parent at depth 2
            // gives 3; a null parent resets the depth to 0.
            SetDepth(_parent.GetDepth() + 1);
        }
        else
        {
            SetDepth(0);
        }

        if (_parent != null)
        {
            _parent.AddOutput(this);
        }
    }

    public int GetDepth()
    {
        return _depth;
    }

    private void SetDepth(int depth)
    {
        _depth = depth;
    }

    public void AddConnection(ConnectionNode node, ConnectionPoint connectionPoint)
    {
        // A node added twice appears twice in both lists, while its map entry is overwritten with
        // the newer point.
        _children.Add(node);
        _inputs.Add(node);
        _connections[node] = connectionPoint;
    }

    public void AddChild(ConnectionNode node)
    {
        _children.Add(node);
    }

    public void RemoveChild(ConnectionNode node)
    {
        _children.UnorderredRemove(node);
        _outputs.UnorderredRemove(node);
    }

    public void RemoveAllChildren()
    {
        // Each child also drops this node from its own children and outputs before it is removed
        // from this node's lists.
        for (int i = _children.Count - 1; i >= 0; i--)
        {
            _children[i].RemoveChild(this);
            RemoveChild(_children[i]);
        }
    }

    public void RemoveAllInputs()
    {
        for (int i = _inputs.Count - 1; i >= 0; i--)
        {
            _inputs[i].RemoveChild(this);
            RemoveChild(_inputs[i]);
        }
        // RemoveChild only touches children and outputs, so inputs are cleared here in one go
        // after the loop.
        _inputs.Clear();
    }

    public FasterList<ConnectionNode> GetChildren()
    {
        return _children;
    }

    public FasterList<ConnectionNode> GetInputs()
    {
        return _inputs;
    }

    public FasterList<ConnectionNode> GetOutputs()
    {
        return _outputs;
    }

    public void UpdateDepth()
    {
        // Does nothing for a root, which keeps the depth it already had.
        if (_parent != null)
        {
            SetDepth(_parent.GetDepth() + 1);
        }
    }

    public void AddOutput(ConnectionNode node)
    {
        _outputs.Add(node);
    }

    public void RemoveOutput(ConnectionNode node)
    {
        _outputs.UnorderredRemove(node);
    }

    public List<ConnectionPoint> GetConnectionPoints()
    {
        return _connectionPoints;
    }

    public ConnectionPoint GetConnectionPoint(ConnectionNode node)
    {
        // Throws KeyNotFoundException for a node that was never passed to AddConnection.
        return _connections[node];
    }
}
