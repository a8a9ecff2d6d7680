using UnityEngine;
using System.Collections.Generic;
using Simulation;
using Simulation.Hardware;

abstract class LegGroundProbe
{
    public abstract void SimulateLegs(float deltaTime);
    public abstract void AnimateLegs(float deltaTime);

    protected List<CubeLeg> legs = new List<CubeLeg>();
    protected float groundDistance = float.MaxValue;
    protected LegSystem LegSystem;
    protected int GroundLayerMask = LegConstants.GroundLayerMask;
    protected bool probingDisabled = false;

    protected LegGroundProbe()
    {

    }

    public virtual void AddLeg(CubeLeg leg)
    {
        leg.legData.aflk = false;
        legs.Add(leg);
        LegSystem.kwk (leg);
    }

    public virtual void RemoveLeg(CubeLeg leg)
    {
        legs.Remove(leg);
        LegSystem.kwl(leg);
    }

    public virtual void Clear()
    {
    }

    //updateleg velocity calculations for use later
    protected void UpdateLegVelocity(CubeLeg leg, float deltaTime)
    {
        leg.legData.aflo = (leg.position - leg.legData.aflq) / deltaTime;
        leg.legData.aflp = leg.legData.aflo.magnitude;
        leg.legData.aflq = leg.position;
        Debug.DrawRay(leg.forcePoint, leg.legData.aflo, Color.yellow);
    }

    protected void ProbeGround(CubeLeg leg, float deltaTime)
    {
        if (!probingDisabled)
        {
            bool grounded;
            RaycastHit hitInfo;
            float normalisedSpeed = Mathf.Clamp01(leg.legData.aflp / leg.movement.akkx());

            //normal
            Vector3 origin = leg.position + leg.forward * leg.footOffsetToLegBase;
            Vector3 direction = leg.down;
            if (!leg.legData.afls)
            {
                direction += leg.legData.aflo.normalized * leg.validLegRadius * normalisedSpeed;
            }

            grounded = RaycastFoot(leg, origin, direction, leg.maxLegLength, out hitInfo, deltaTime);
            if (grounded)
            {
                leg.legData.afmg(true);
                groundDistance = Vector3.Distance(origin, hitInfo.point);
                return;
            }

            // diagonal
            origin = leg.position + leg.forward * leg.footOffsetToLegBase * 0.25f;
            float forwardSpeed = Vector3.Dot(leg.forward, leg.legData.aflo);
            Vector3 lateralVelocity = leg.legData.aflo - leg.forward * forwardSpeed;
            Quaternion rotation = Quaternion.AngleAxis(45f * normalisedSpeed, Vector3.Cross(lateralVelocity.normalized, leg.down));
            Vector3 diagonalDirection = rotation * leg.down;

            grounded = RaycastFoot(leg, origin, diagonalDirection, leg.maxLegLength, out hitInfo, deltaTime);
            if (grounded)
            {
                leg.legData.afmg(true);
                groundDistance = Vector3.Distance(leg.position, hitInfo.point);
                return;
            }
        }
        leg.legData.afmg (false);
        groundDistance = float.MaxValue;
    }

    private bool RaycastFoot(CubeLeg leg, Vector3 origin, Vector3 direction, float maxDistance, out RaycastHit hitInfo, float deltaTime)
    {
        Debug.DrawRay(origin, direction * maxDistance, Color.green);
        if (Physics.Raycast(origin, direction, out hitInfo, maxDistance, GroundLayerMask))
        {
            if (FacesRay(hitInfo, direction))
            {
                if ((leg.legGraphics.yen && !leg.legGraphics.yeo) || !IsFootWithinRadius(leg, hitInfo.point, leg.validLegRadius, deltaTime))
                {
                    leg.legData.aflm = hitInfo.point + leg.legData.aflo * deltaTime;
                    if (leg.legData.afls)
                    {
                        leg.legData.aflt = leg.legData.aflm;
                    }
                }
                return true;
            }
        }
        return false;
    }

    private bool IsFootWithinRadius(CubeLeg leg, Vector3 point, float radius, float deltaTime)
    {
        return (leg.position + leg.forward * leg.footOffsetToLegBase + leg.down * leg.legData.afln - leg.legData.aflm + leg.legData.aflo * deltaTime).sqrMagnitude <= radius * radius;
    }

    private bool FacesRay(RaycastHit hit, Vector3 direction)
    {
        float dot = Vector3.Dot(hit.normal, direction);
        return dot < 0.087156f;
    }
}
