using UnityEngine;

namespace Services.Simulation
{
	// A target part of a spawned machine: its rigidbody.
	internal sealed class TargetEntry
	{
		public Rigidbody Rigidbody;
	}
}
