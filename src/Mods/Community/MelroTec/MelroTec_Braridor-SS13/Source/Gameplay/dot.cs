using Svelto.IoC;

// Dispatches a player's item activation to those observing item activations.
internal sealed class dot
{
	[Inject]
	public ItemActivatedObservable Activations { private get; set; }

	public void akxa(int playerId)
	{
		Activations.Dispatch(ref playerId);
	}
}
