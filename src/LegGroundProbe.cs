/*
 * Base class for leg ground probing. Subclasses implement SimulateLegs and AnimateLegs, and they
 * call UpdateLegVelocity and ProbeGround for each tracked leg. ProbeGround casts a ray from the
 * foot base along the leg's down direction, and if that misses, casts a second ray tilted by
 * speed. A hit on a surface facing the ray marks the leg grounded, records groundDistance and may
 * move the foot target. Legs added or removed here are also passed to LegSystem, which starts
 * null, so a subclass must assign it first.
 */
using UnityEngine;
using System.Collections.Generic;
using Simulation;
using Simulation.Hardware;

abstract class LegGroundProbe
{
    public abstract void SimulateLegs(float deltaTime);
    public abstract void AnimateLegs(float deltaTime);

    protected List<CubeLeg> legs = new List<CubeLeg>();
    /// <summary>
    /// Holds float.MaxValue whenever the last probe found no ground.
    /// </summary>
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
        LegSystem.AddLeg (leg);
    }

    public virtual void RemoveLeg(CubeLeg leg)
    {
        legs.Remove(leg);
        LegSystem.RemoveLeg(leg);
    }

    public virtual void Clear()
    {
    }

    //updateleg velocity calculations for use later
    protected void UpdateLegVelocity(CubeLeg leg, float deltaTime)
    {
        // Velocity is a finite difference over the step, so deltaTime must be non-zero.
        // lastPosition is updated afterwards, ready for the next step.
        leg.legData.velocity = (leg.position - leg.legData.lastPosition) / deltaTime;
        leg.legData.speed = leg.legData.velocity.magnitude;
        leg.legData.lastPosition = leg.position;
        Debug.DrawRay(leg.forcePoint, leg.legData.velocity, Color.yellow);
    }

    protected void ProbeGround(CubeLeg leg, float deltaTime)
    {
        if (!probingDisabled)
        {
            bool grounded;
            RaycastHit hitInfo;
            // Speed as a 0–1 fraction of max speed. For example, speed 5 with max 10 gives 0.5,
            // and anything faster clamps to 1.
            float normalisedSpeed = Mathf.Clamp01(leg.legData.speed / leg.movement.GetMaxSpeed());

            //normal
            Vector3 origin = leg.position + leg.forward * leg.footOffsetToLegBase;
            Vector3 direction = leg.down;
            if (!leg.legData.afls)
            {
                // When afls is false, the ray leans toward the direction of motion by
                // validLegRadius times the speed fraction.
                direction += leg.legData.velocity.normalized * leg.validLegRadius * normalisedSpeed;
            }

            grounded = RaycastFoot(leg, origin, direction, leg.maxLegLength, out hitInfo, deltaTime);
            if (grounded)
            {
                leg.legData.SetGrounded(true);
                // The first ray measures ground distance from its own origin. The diagonal ray
                // below measures from leg.position.
                groundDistance = Vector3.Distance(origin, hitInfo.point);
                return;
            }

            // diagonal
            origin = leg.position + leg.forward * leg.footOffsetToLegBase * 0.25f;
            float forwardSpeed = Vector3.Dot(leg.forward, leg.legData.velocity);
            Vector3 lateralVelocity = leg.legData.velocity - leg.forward * forwardSpeed;
            // The down vector is rotated by 45 degrees times the speed fraction, around the axis
            // across lateral velocity and down. At half speed, that is 22.5 degrees.
            Quaternion rotation = Quaternion.AngleAxis(45f * normalisedSpeed, Vector3.Cross(lateralVelocity.normalized, leg.down));
            Vector3 diagonalDirection = rotation * leg.down;

            grounded = RaycastFoot(leg, origin, diagonalDirection, leg.maxLegLength, out hitInfo, deltaTime);
            if (grounded)
            {
                leg.legData.SetGrounded(true);
                groundDistance = Vector3.Distance(leg.position, hitInfo.point);
                return;
            }
        }
        // Reached when probing is disabled or both rays miss.
        leg.legData.SetGrounded (false);
        groundDistance = float.MaxValue;
    }

    private bool RaycastFoot(CubeLeg leg, Vector3 origin, Vector3 direction, float maxDistance, out RaycastHit hitInfo, float deltaTime)
    {
        Debug.DrawRay(origin, direction * maxDistance, Color.green);
        if (Physics.Raycast(origin, direction, out hitInfo, maxDistance, GroundLayerMask))
        {
            if (FacesRay(hitInfo, direction))
            {
                // The foot is retargeted when the graphics flags yen is set and yeo is not, or
                // when the current target lies outside the valid radius. The new target leads the
                // hit point by one step of velocity, and afls snaps the foot straight to it.
                if ((leg.legGraphics.yen && !leg.legGraphics.yeo) || !IsFootWithinRadius(leg, hitInfo.point, leg.validLegRadius, deltaTime))
                {
                    leg.legData.footTarget = hitInfo.point + leg.legData.velocity * deltaTime;
                    if (leg.legData.afls)
                    {
                        leg.legData.footPosition = leg.legData.footTarget;
                    }
                }
                return true;
            }
        }
        return false;
    }

    private bool IsFootWithinRadius(CubeLeg leg, Vector3 point, float radius, float deltaTime)
    {
        // Compares the foot base, dropped by afln and advanced one step of velocity, against the
        // foot target. Using squared lengths avoids a square root.
        return (leg.position + leg.forward * leg.footOffsetToLegBase + leg.down * leg.legData.afln - leg.legData.footTarget + leg.legData.velocity * deltaTime).sqrMagnitude <= radius * radius;
    }

    private bool FacesRay(RaycastHit hit, Vector3 direction)
    {
        float dot = Vector3.Dot(hit.normal, direction);
        // Accepts a hit only when the dot product of its normal and the ray direction is below
        // 0.087156. Surfaces facing back toward the ray or grazing it pass, and those facing away
        // fail.
        return dot < 0.087156f;
    }
}
