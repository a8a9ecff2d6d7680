using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Simulation.Hardware.Weapons;
using Svelto.DataStructures;
using Svelto.IoC;
using UnityEngine;

/// <summary>
/// Moves a group of grid entries by an integer offset. It updates the grid registrations and
/// GameObject positions, then notifies listeners.
/// </summary>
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

    /// <summary>
    /// Listeners start as empty delegates, so Invoke needs no null check even after every
    /// subscriber is removed.
    /// </summary>
    private Action<Int3> _onMoved = delegate { };
    private Action<HashSet<ChunkDamageEntry>> _onGroupChanged = delegate { };

    //this method is an event that can be called when the build grid has been modified,
    //so that the engine working with the build grid can refresh their internal states
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddMovedListener(Action<Int3> listener) //SUBSCRIBE
    {
        _onMoved += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveMovedListener(Action<Int3> listener) //UNSUBSCRIBE
    {
        _onMoved -= listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddGroupChangedListener(Action<HashSet<ChunkDamageEntry>> listener) //SUBSCRIBE
    {
        _onGroupChanged += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveGroupChangedListener(Action<HashSet<ChunkDamageEntry>> listener) //UNSUBSCRIBE
    {
        _onGroupChanged -= listener;
    }

    void IDependenciesInjectedListener.OnDependenciesInjected()
    {
    }

    public bool CanPlaceAll(HashSet<ChunkDamageEntry> group, Int3 offset)  //check if there is space when moving the group node blocks by the offset value
    {
        foreach (ChunkDamageEntry node in group)
        {
            // Only each entry's own cell is checked, not its shape extent as in CanPlaceWithShape.
            // An empty group returns true.
            Int3 target = (Int3)node.gridPosition + offset;
            if (!this.Grid.IsInBuildZone(target))
                return false;
        }
        return true;
    }

    public void MoveGroup(HashSet<ChunkDamageEntry> group, Int3 offset)
    {
        this._nodes.Clear();
        List<ChunkDamageEntry> leaving = new List<ChunkDamageEntry>();
        // Splits the group: entries whose target cell leaves the build zone are deleted, and the
        // rest are moved.
        foreach (ChunkDamageEntry key in group)
        {
            Int3 target = (Int3)key.gridPosition + offset;
            if (!this.Grid.IsInBuildZone(target))
                leaving.Add(key); // add nodes which go outside of the build zone
            else
                this._nodes.Add(key); // add nodes which are staying put in the build zone
        }
        // Deletion happens only after the split pass. Only entries kept in _nodes are shifted
        // afterwards.
        foreach (ChunkDamageEntry node in leaving)
            this.NodeStore.RemoveEntry(node);   //also deletes nodes that are going outside of build zone
        leaving = null;
        this.ApplyOffset(offset);
    }

    // No checks on the position and node removal
    public void SetGroup(HashSet<ChunkDamageEntry> group, Int3 offset)
    {
        // Every entry is moved, including ones whose target lies outside the build zone.
        this._nodes = new FasterList<ChunkDamageEntry>(group);
        this.ApplyOffset(offset);
    }

    private void ApplyOffset(Int3 offset)
    {
        // Two passes: every cube is removed from the grid before any is re-added. Otherwise an
        // entry moving into a cell another member is vacating would later be removed along with
        // that cell.
        _gameObjects.Clear();
        Vector3 offsetVector = GridCoordinates.OffsetToLocal(offset, TargetType.Player);
        for (int index = 0; index < this._nodes.Count; ++index)
        {
            ChunkDamageEntry node = _nodes[index];
            GameObject go = this.Grid.GetCubeObject(node.gridPosition);   //collecting objects from the node positions
            this.Grid.RemoveCube(node.gridPosition);                    //stop tracking the node at its old position
            // _gameObjects stays index-aligned with _nodes; the second pass depends on this.
            _gameObjects.Add(go);                                                //making the list of objects that're needed to be moved around later
        }
        for (int index = 0; index < this._nodes.Count; ++index)
        {
            ChunkDamageEntry node = _nodes[index];
            GameObject source = this._gameObjects[index];
            node.gridPosition = node.gridPosition + offset;                      //applying the move vector to every node within the to-be-moved set
            source.transform.position += offsetVector;              //applying physical motion to the GameObject instances as well.
            this.Grid.SetCube(node.gridPosition, node, source);   //registering the post-move positions
        }
        // Listeners fire only after every entry is re-registered, and they receive the whole
        // grid's entries, not just the group.
        _onMoved.Invoke(offset);
        _onGroupChanged.Invoke(this.Grid.GetEntries());
    }

    public bool CanPlaceWithShape(HashSet<ChunkDamageEntry> group, Int3 offset)
    {
        // An empty group is never placeable here, unlike in CanPlaceAll.
        if (group.Count == 0)
            return false;
        bool flag = true;
        foreach (ChunkDamageEntry key in group)
        {
            Int3 origin = (Int3)key.gridPosition;
            Int3 target = origin + offset;
            if (!this.Grid.IsInBuildZone(target))
                return false;
            ShapeData shape = this.ShapeSource.GetShape(key);
            // A shape corner that ends outside the zone fails only if it was inside at the origin;
            // corners already outside before the move are tolerated.
            if (!this.Grid.IsInBuildZone(target + shape.min) && !this.IsBlocked(origin, shape.min))
                return false;
            if (!this.Grid.IsInBuildZone(target + shape.max) && !this.IsBlocked(origin, shape.max))
                return false;
        }
        return flag;
    }

    private bool IsBlocked(Int3 origin, Int3 offset)
    {
        return !this.Grid.IsInBuildZone(origin + offset);
    }
}
