using Svelto.IoC;

// Dispatches a player's item activation to those observing item activations.
internal sealed class ItemActivationDispatcher
{
	[Inject]
	public ItemActivatedObservable Activations { private get; set; }

	public void Dispatch(int playerId)
	{
		// Passed by ref as a local copy, so an observer changing it cannot reach the caller's
		// value.
		Activations.Dispatch(ref playerId);
	}
}
