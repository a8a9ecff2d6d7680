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

	[Fact]
	public void FsmRegistrySendsCommandEventsAndBoolsToTheRegisteredFsms()
	{
		var registry = Get<CommandDispatcher>();
		var fsm = new GameObject("CrateFsm").AddComponent<PlayMakerFSM>();
		fsm.ActiveStateName = "Idle";
		fsm.Transitions[("Idle", "Command:Open")] = "Open";
		fsm.Transitions[("Open", "Command:Close")] = "Idle";
		Get<PlayMakerFsmRegistry>().Register(fsm, new PlayMaker.PlayMakerFSMConfig());
		registry.SendEvent(CommandIds.Command, "Open");
		Get<PlayMakerFsmRegistry>().SetBoolVariable("premium", true);
		Assert.Equal("Open", fsm.ActiveStateName);
		Assert.True(fsm.FsmVariables.GetFsmBool("premium").Value);
		Get<PlayMakerFsmRegistry>().Unregister(fsm);
		registry.SendEvent(CommandIds.Command, "Close");
		Assert.Equal("Open", fsm.ActiveStateName);
	}
}
