// The battle HUD: ixw(true) puts it in its battle-over state.
internal sealed class HudPanel
{
	internal bool battleOver;

	public void ixw(bool over)
	{
		battleOver = over;
	}
}
