using System.Collections.Generic;
using Svelto.IoC;

// The player's profile rewards: awarded reward data is added to it and the inventory is loaded again to hold what was
// awarded; it is busy until then.
internal sealed class ProfileService2
{
	[Inject] internal InventoryService Inventory { private get; set; }

	internal readonly Dictionary<string, object> rewards = new Dictionary<string, object>();
	bool _busy;

	/// <summary>
	/// Keys already in rewards are overwritten by later data. IsBusy reports true until the
	/// inventory refresh calls back.
	/// </summary>
	public void AddRewards(Dictionary<string, object> rewardData)
	{
		foreach (KeyValuePair<string, object> reward in rewardData)
			rewards[reward.Key] = reward.Value;
		// Set before Refresh, so a callback that runs at once still leaves it false.
		_busy = true;
		Inventory.Refresh(() => _busy = false);
	}

	public bool IsBusy()
	{
		return _busy;
	}
}
