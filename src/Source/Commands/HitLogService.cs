using System.Collections.Generic;

// The hits of the battle, in order.
internal sealed class HitLogService
{
	internal readonly List<WeaponConvertCommand> hits = new List<WeaponConvertCommand>();

	public void Register(WeaponConvertCommand hit)
	{
		// Duplicates are kept, in the order they were registered.
		hits.Add(hit);
	}
}
