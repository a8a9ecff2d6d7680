using Svelto.IoC;
using Svelto.ServiceLayer;

// The garage world: loading it fetches the player's current garage slot, the robot the garage shows.
internal sealed class WorldLoaderService
{
	[Inject] internal IServiceRequestFactory RequestFactory { private get; set; }

	internal SlotResponse slot;

	/// <summary>
	/// The world counts as loaded once an answer has set slot. An error shows a dialogue and leaves
	/// slot as it was.
	/// </summary>
	public void LoadWorld()
	{
		ISlotRequest request = RequestFactory.Create<ISlotRequest>();
		request.SetAnswer(new ServiceAnswer<SlotResponse>(loaded => slot = loaded, ErrorDialogueService.ShowServiceError));
		request.Execute();
	}

	public bool IsWorldLoaded()
	{
		return slot != null;
	}
}
