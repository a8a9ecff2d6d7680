using UnityEngine;

// A walker machine's legs: each physics step every leg cube below it tracks its velocity and probes the ground under its
// foot; each frame the feet step on.
internal sealed class WalkerLegs : MonoBehaviour
{
	private readonly StandardLegGroundProbe _probe = new StandardLegGroundProbe();

	private void Start()
	{
		// Legs are gathered once, at Start, so legs added under the machine later are never
		// probed.
		foreach (CubeLeg leg in GetComponentsInChildren<CubeLeg>())
			_probe.AddLeg(leg);
	}

	private void FixedUpdate()
	{
		// Inside FixedUpdate, Time.deltaTime returns the fixed step, so legs advance by the
		// physics step.
		_probe.SimulateLegs(Time.deltaTime);
	}

	private void Update()
	{
		_probe.AnimateLegs(Time.deltaTime);
	}
}

// Probes the ground below each leg, then steps each planted foot towards the ground point found, at the leg's speed.
internal sealed class StandardLegGroundProbe : LegGroundProbe
{
	public StandardLegGroundProbe()
	{
		LegSystem = new LegSystem();
	}

	public override void SimulateLegs(float deltaTime)
	{
		foreach (CubeLeg leg in legs)
		{
			UpdateLegVelocity(leg, deltaTime);
			ProbeGround(leg, deltaTime);
		}
	}

	public override void AnimateLegs(float deltaTime)
	{
		foreach (CubeLeg leg in legs)
		{
			Vector3 step = leg.legData.footTarget - leg.legData.footPosition;
			float reach = leg.movement.GetMaxSpeed() * deltaTime;
			// The foot moves at most max speed × dt per frame; e.g. speed 4 and dt 0.02 cap it at
			// 0.08, and a nearer target is reached exactly.
			leg.legData.footPosition += step.magnitude > reach ? step.normalized * reach : step;
		}
	}
}
