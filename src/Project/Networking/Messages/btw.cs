using System.Collections.Generic;

// The clock-cycle (overclock) rules: the cycles each build mode earns per hit.
internal sealed class btw
{
	internal readonly Dictionary<BuildModeType, float> cyclesPerHit = new Dictionary<BuildModeType, float>();

	public bool ypz(int attackerId, int targetId, BuildModeType buildModeType, uint hitAmount, out float clockCycles)
	{
		float perHit;
		bool earns = cyclesPerHit.TryGetValue(buildModeType, out perHit);
		clockCycles = earns ? perHit * hitAmount : 0f;
		return earns;
	}
}
