// The battle HUD: SetBattleOver(true) puts it in its battle-over state.
internal sealed class HudPanel
{
	/// <summary>
	/// False until SetBattleOver(true). Nothing shown here resets it.
	/// </summary>
	internal bool battleOver;

	public void SetBattleOver(bool over)
	{
		battleOver = over;
	}
}
