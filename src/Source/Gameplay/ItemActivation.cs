// An item activation: the player activating.
internal sealed class ItemActivation
{
	/// <summary>
	/// The only value ActivateItemCommand passes on to the dispatcher.
	/// </summary>
	public int playerId;
}
