// A target's burn: how far it has burnt.
internal sealed class BurnEffect
{
	internal float progress;

	public void Burn(float progress)
	{
		this.progress = progress;
	}
}
