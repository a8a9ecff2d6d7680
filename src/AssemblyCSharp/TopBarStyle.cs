/// <summary>
/// Top bar styles a GUI state reports; BattleExperienceService answers OffScreen.
/// </summary>
internal enum TopBarStyle
{
	OffScreen,
	SameAsPrevious,
	BackTop,
	Exit,
	ExitAndHelp,
	Tutorial_CubeSelector
}
