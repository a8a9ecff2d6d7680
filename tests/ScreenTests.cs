using UnityEngine;
using Xunit;

public class ScreenTests : IClassFixture<MainContextFixture>
{
	readonly MainCompositionRoot root;
	readonly GuiScreenController screens;

	public ScreenTests(MainContextFixture fixture)
	{
		root = fixture.root;
		screens = root.screens;
		while (screens.IsVisible()) screens.HideCurrentScreen(false);
		Authentication.User.Instance().Username = null;
	}

	T Get<T>() { return root.container.Build<T>(); }

	[Fact]
	public void TestModeScreenSwitchesToTheTestZoneOnlyForALoggedInPlayer()
	{
		screens.ShowScreen(GuiScreens.TestMode);
		Assert.False(screens.IsVisible());
		Assert.Null(Get<WorldSwitchInfo>().GetMatch());
		Authentication.User.Instance().Username = "pilot";
		screens.ShowScreen(GuiScreens.TestMode);
		Assert.True(screens.IsScreenActive(GuiScreens.TestMode));
		MatchParameters match = Get<WorldSwitchInfo>().GetMatch();
		Assert.Equal(("TestZone", GameModeType.TestMode), (match.GetName(), match.GetGameMode()));
	}

	[Fact]
	public void PaintColourSelectorTakesTheWholeScreenWhileShown()
	{
		var fullscreen = Get<FullscreenService>();
		screens.ShowScreen(GuiScreens.PaintColorSelector);
		Assert.True(fullscreen.aisl());
		screens.HideCurrentScreen(true);
		Assert.False(fullscreen.aisl());
		Assert.False(screens.IsVisible());
	}

	[Fact]
	public void CubeSelectorOpensAndClosesWithTheTutorialBarsInTheTutorial()
	{
		var selector = Get<ScreenComponent>();
		screens.ShowScreen(GuiScreens.CubeSelector);
		Assert.True(selector.IsInteractive());
		Assert.Equal(TopBarStyle.BackTop, selector.GetTopBarStyle());
		screens.HideCurrentScreen(true);
		Assert.False(selector.IsInteractive());
		screens.SetShortCutMode(ShortCutMode.Tutorial_CubeSelector);
		screens.ShowScreen(GuiScreens.CubeSelector);
		Assert.Equal(TopBarStyle.Tutorial_CubeSelector, selector.GetTopBarStyle());
	}
}
