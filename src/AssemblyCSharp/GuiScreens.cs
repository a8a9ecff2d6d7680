/// <summary>
/// The screens GuiScreenController keys its states by; ShowStartScreen shows Garage.
/// </summary>
internal enum GuiScreens
{
	TestMode,
	CubeSelector,
	PaintColorSelector,
	BuildMode,
	LeagueBadgeRewardsScreen,
	OpenSalvageCrateScreen,
	GenericPopUp,
	AvatarSelection,
	BattleStatsScreen,
	BundleAwardDialog,
	ClanSeasonRewardScreen,
	BattleExperienceScreen,
	Garage
}
