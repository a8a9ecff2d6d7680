using System.Collections.Generic;

// The burn effects of the targets that are burning, by target id.
internal sealed class BurnRegistry
{
	internal readonly Dictionary<int, BurnEffect> effects = new Dictionary<int, BurnEffect>();

	public bool Contains(int targetId)
	{
		return effects.ContainsKey(targetId);
	}

	public BurnEffect Get(int targetId)
	{
		return effects[targetId];
	}
}
