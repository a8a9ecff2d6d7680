// An item activation: the player activating.
internal sealed class lr
{
	public int hpr;
}
