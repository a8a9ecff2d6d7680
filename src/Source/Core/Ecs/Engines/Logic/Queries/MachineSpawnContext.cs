/*
 * Plain data holder that groups the references tied to one spawned machine so they travel
 * together; it has no behaviour of its own.
 */
using System.Collections.Generic;
using Services.Simulation;
using Svelto.DataStructures;
using UnityEngine;

internal class MachineSpawnContext
{
    /// <summary>
    /// Created up front; every other reference field starts null until a caller assigns it.
    /// </summary>
    public LineEndpoints Dimensions = new LineEndpoints();
    /// <summary>
    /// Starts at -1 rather than 0 until an id is assigned.
    /// </summary>
    public int EntityId = -1;
    public MachineModel Model;
    public FasterList<ChunkDamageEntry> Parts;
    public FasterList<Transform> Transforms;
    public List<TargetEntry> Targets;
    public WeaponRaycast Raycaster;
    public GameObject Root;
    public List<MachineInputWrapperRemoteClient> RemoteInputs;
    public SpawnController Controller;
    public SpawnConfig Config;
    public GridService CubeGrid;
    public FasterList<Renderer> Renderers;
    public WeaponOrderSimulation OrderSimulation;
}
