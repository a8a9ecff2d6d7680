/// <summary>
/// Cursor modes; PlainScreenState, BattleExperienceService and HudManager each answer Default.
/// </summary>
internal enum CursorMode
{
	Default,
	Unlocked,
	HARDCORE
}
