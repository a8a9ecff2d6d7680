/*
 * The payload of the glow-floor dispatcher: a locator id and a world position.
 */
using UnityEngine;

namespace Simulation
{
	internal struct GlowFloorEffectData
	{
		public int locatorId;
		public Vector3 position;
	}
}
