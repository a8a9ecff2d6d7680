using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Simulation.Hardware.Weapons;
using Svelto.DataStructures;
using Svelto.IoC;
using UnityEngine;

sealed class PieceGroupMover : IDependenciesInjectedListener
{
    [Inject]
    public GridService Grid { private get; set; }

    [Inject]
    public NodeRepository NodeStore { private get; set; }

    [Inject]
    public ShapeProvider ShapeSource { private get; set; }

    private FasterList<ChunkDamageEntry> _nodes = new FasterList<ChunkDamageEntry>();
    private FasterList<UnityEngine.GameObject> _gameObjects = new FasterList<GameObject>();

    private Action<Int3> _onMoved = delegate { };
    private Action<HashSet<ChunkDamageEntry>> _onGroupChanged = delegate { };

    //this method is an event that can be called when the build grid has been modified,
    //so that the engine working with the build grid can refresh their internal states
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddMovedListener(Action<Int3> a) //SUBSCRIBE
    {
        _onMoved += a;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveMovedListener(Action<Int3> a) //UNSUBSCRIBE
    {
        _onMoved -= a;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddGroupChangedListener(Action<HashSet<ChunkDamageEntry>> a) //SUBSCRIBE
    {
        _onGroupChanged += a;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveGroupChangedListener(Action<HashSet<ChunkDamageEntry>> a) //UNSUBSCRIBE
    {
        _onGroupChanged -= a;
    }

    void IDependenciesInjectedListener.OnDependenciesInjected()
    {
    }

    public bool CanPlaceAll(HashSet<ChunkDamageEntry> a, Int3 b)  //check if there is space when moving the a node blocks by the b value
    {
        foreach (ChunkDamageEntry node in a)
        {
            Int3 target = (Int3)node.gridPosition + b;
            if (!this.Grid.IsInBuildZone(target))
                return false;
        }
        return true;
    }

    public void MoveGroup(HashSet<ChunkDamageEntry> a, Int3 b)
    {
        this._nodes.Clear();
        List<ChunkDamageEntry> leaving = new List<ChunkDamageEntry>();
        foreach (ChunkDamageEntry key in a)
        {
            Int3 target = (Int3)key.gridPosition + b;
            if (!this.Grid.IsInBuildZone(target))
                leaving.Add(key); // add nodes which go outside of the build zone
            else
                this._nodes.Add(key); // add nodes which are staying put in the build zone
        }
        foreach (ChunkDamageEntry node in leaving)
            this.NodeStore.RemoveEntry(node);   //also deletes nodes that are going outside of build zone
        leaving = null;
        this.ApplyOffset(b);
    }

    // No checks on the position and node removal
    public void SetGroup(HashSet<ChunkDamageEntry> a, Int3 b)
    {
        this._nodes = new FasterList<ChunkDamageEntry>((ICollection<ChunkDamageEntry>)a);
        this.ApplyOffset(b);
    }

    private void ApplyOffset(Int3 move_value)
    {
        _gameObjects.Clear();
        Vector3 move_vector = GridCoordinates.OffsetToLocal(move_value, TargetType.Player);
        for (int index = 0; index < this._nodes.Count; ++index)
        {
            ChunkDamageEntry node = _nodes[index];
            GameObject go = this.Grid.GetCubeObject(node.gridPosition);   //collecting objects from the node positions
            this.Grid.RemoveCube(node.gridPosition);                    //stop tracking the node at its old position
            _gameObjects.Add(go);                                                //making the list of objects that're needed to be moved around later
        }
        for (int index = 0; index < this._nodes.Count; ++index)
        {
            ChunkDamageEntry node = _nodes[index];
            GameObject source = this._gameObjects[index];
            node.gridPosition = node.gridPosition + move_value;                      //applying the move vector to every node within the to-be-moved set
            source.transform.position += move_vector;              //applying physical motion to the GameObject instances as well.
            this.Grid.SetCube(node.gridPosition, node, source);   //registering the post-move positions
        }
        _onMoved.Invoke(move_value);
        _onGroupChanged.Invoke(this.Grid.GetEntries());
    }

    public bool CanPlaceWithShape(HashSet<ChunkDamageEntry> a, Int3 b)
    {
        if (a.Count == 0)
            return false;
        bool flag = true;
        foreach (ChunkDamageEntry key in a)
        {
            Int3 origin = (Int3)key.gridPosition;
            Int3 target = origin + b;
            if (!this.Grid.IsInBuildZone(target))
                return false;
            ShapeData getNodeConnectionData = this.ShapeSource.GetShape(key);
            if (!this.Grid.IsInBuildZone(target + getNodeConnectionData.min) && !this.IsBlocked(origin, getNodeConnectionData.min))
                return false;
            if (!this.Grid.IsInBuildZone(target + getNodeConnectionData.max) && !this.IsBlocked(origin, getNodeConnectionData.max))
                return false;
        }
        return flag;
    }

    private bool IsBlocked(Int3 vec1, Int3 vec2)
    {
        return !this.Grid.IsInBuildZone(vec1 + vec2);
    }
}
