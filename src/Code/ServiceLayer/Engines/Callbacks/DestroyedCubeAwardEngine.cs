using System.Collections.Generic;
using Network.Events;
using Svelto.IoC;
using Svelto.Ticker;

// Awards the cubes the local player destroys: each hit's destroyed cubes wait five seconds in the award queue, then go to
// the game server; destroying the whole machine awards everything pending at once.
internal sealed class DestroyedCubeAwardEngine : CubeAwardQueueBase, ITickable, IDependenciesInjectedListener
{
	[Inject]
	public EventDispatcher EventDispatcher { private get; set; }

	[Inject]
	public ObserverFactory Observables { private get; set; }

	[Inject]
	public INetworkEventSink NetworkEvents { private get; set; }

	public void OnDependenciesInjected()
	{
		StartObserving();
		EventDispatcher.AddChunkDamageListener(OnChunkDamage);
	}

	public void Tick(float deltaSec)
	{
		UpdateQueue(deltaSec);
	}

	private void OnChunkDamage(ChunkDamageEvent damage)
	{
		// Only the local player's hits that destroyed cubes are awarded; other damage events leave
		// the queue untouched.
		if (!damage.shotByLocalPlayer || damage.destroyedPixelInfo.Count == 0)
			return;
		// A fresh count per hit, so each queued award owns its own dictionary.
		Dictionary<int, Dictionary<uint, uint>> cubeCounts = new Dictionary<int, Dictionary<uint, uint>>();
		CountCubes(damage.playerHit, damage.destroyedPixelInfo, cubeCounts);
		EnqueueAward(new CubeAwardItem(cubeCounts));
		// The killing hit's award is already queued when the machine's destruction is dispatched.
		if (damage.machineDestroyed)
			Observables.GetObservable<CubeObservable>().Dispatch(ref damage.playerHit);
	}

	protected override void ProcessCubeCounts(Dictionary<int, Dictionary<uint, uint>> cubeCounts)
	{
		// Sent reliably, so the award is not dropped in transit.
		NetworkEvents.SendReliable(NetworkEvent.AwardDestroyedCubes, new NestedMapPacket(cubeCounts));
	}
}
