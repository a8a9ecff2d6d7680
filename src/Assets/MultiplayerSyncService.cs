using Svelto.IoC;
using Svelto.ServiceLayer;

// The multiplayer game service: Begin syncs the player with it, and it is syncing until the server answers.
internal sealed class MultiplayerSyncService
{
	[Inject] internal IServiceRequestFactory RequestFactory { private get; set; }

	bool _syncing;

	public void Begin()
	{
		// Set before Execute so an answer that arrives at once still clears it; success and
		// failure both end the sync.
		_syncing = true;
		SyncGameServiceRequest request = RequestFactory.Create<SyncGameServiceRequest>();
		request.SetAnswer(new ServiceAnswer<GameModeData>(mode => _syncing = false, behaviour =>
		{
			_syncing = false;
			ErrorDialogueService.ShowServiceError(behaviour);
		}));
		request.Execute();
	}

	public bool IsSyncing()
	{
		return _syncing;
	}
}
