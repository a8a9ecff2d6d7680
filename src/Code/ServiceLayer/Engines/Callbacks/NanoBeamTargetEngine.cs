/*
 * Each tick, while the crosshair is in NanoBeam mode, finds the first active, enabled nano beam
 * owned by the local player. For that beam it casts one ray from its first muzzle toward its aim
 * point, limited by its max range. The result is written to the crosshair every tick. It is false
 * whenever the mode differs, no beam qualifies, or the ray hits nothing.
 */
using Simulation.Hardware.Weapons;
using Svelto.ECS;
using Svelto.IoC;
using Svelto.Ticker;
using UnityEngine;

internal sealed class NanoBeamTargetEngine : IQueryableNodeEngine, ITickable
{
    public IEngineNodeDB nodesDB
    {
        set
        {
            _nodesDB = value;
        }
    }

    public void Tick(float deltaSec)
    {
        bool targetFound = false;

        if (Crosshair.GetCrosshairType() == CrosshairType.NanoBeam)
        {
            var nanoBeamNodes = _nodesDB.QueryNodes<NanoBeamTargetNode>();

            for (var i = 0; i < nanoBeamNodes.Count; i++)
            {
                NanoBeamTargetNode node = nanoBeamNodes[i];

                if (node.activeComponent.IsActive() && !node.disabledComponent.IsDisabled() && node.ownerComponent.IsLocalPlayer() && !targetFound)
                {
                    targetFound = HasTargetInSight(node);
                    if (targetFound)
                    {
                        break;
                    }
                }
            }
        }

        Crosshair.SetNanoBeamTargetFound(targetFound);
    }

    bool HasTargetInSight(NanoBeamTargetNode node)
    {
        // Assumes at least one muzzle; only the first is used as the ray origin.
        Vector3 origin = node.muzzleComponent.GetMuzzles()[0].position;
        // The direction is the muzzle-to-aim-point vector, left unnormalised.
        Vector3 direction = node.aimComponent.GetAimPoint() - origin;

        PhysicsQuery.CastRay ray = new PhysicsQuery.CastRay();
        ray.origin = origin;
        ray.direction = direction;
        ray.maxDistance = node.rangeComponent.maxRange;

        // A single-slot buffer: only whether the cast marks hits[0] as a hit matters.
        CastHit[] hits = new CastHit[1];

        PhysicsQuery.CastFilter filter = new PhysicsQuery.CastFilter();
        filter.hardpointService = QueryWorld;
        filter.colliderSource = ColliderSource;
        filter.audioService = TargetFilter;
        filter.hitEffects = HitEffects;
        // The layer mask is taken from the same collider source set just above.
        filter.layerMask = ColliderSource.GetLayerMask();
        filter.isSecondary = false;

        PhysicsQuery.Cast(ref ray, ref filter, hits, false);

        return hits[0].hit;
    }

    IEngineNodeDB _nodesDB;

    [Inject]
    internal CrosshairState Crosshair
    { private get; set; }

    [Inject]
    internal HardpointService QueryWorld
    { private get; set; }

    [Inject]
    internal ColliderSource ColliderSource
    { private get; set; }

    [Inject]
    internal AudioService TargetFilter
    { private get; set; }

    [Inject]
    internal HitEffects HitEffects
    { private get; set; }

    [Inject]
    internal NodeFactory NodeFactory
    { private get; set; }

    [Inject]
    internal TargetFinder TargetFinder
    { private get; set; }
}
