// The network "player blinked" event: whether the player blinked and who.
internal sealed class dim
{
	public bool aitu;
	public int aitv;
}
