// The plainest GUI state: a screen with its top bar and shortcut mode, and no view of its own to show or hide.
internal sealed class PlainScreenState : IGuiState
{
	readonly GuiScreens _screen;
	readonly TopBarStyle _topBar;
	readonly ShortCutMode _shortCuts;

	public PlainScreenState(GuiScreens screen, TopBarStyle topBar, ShortCutMode shortCuts)
	{
		_screen = screen;
		_topBar = topBar;
		_shortCuts = shortCuts;
	}

	public GuiScreens GetScreen() { return _screen; }
	public TopBarStyle GetTopBarStyle() { return _topBar; }
	public ShortCutMode GetShortCutMode() { return _shortCuts; }
	public bool IsTopBarVisible() { return false; }
	public bool IsPanelOpen() { return false; }
	public bool IsMenuOpen() { return false; }
	public CursorMode GetCursorMode() { return CursorMode.Default; }
	/// <summary>
	/// Always None, so the controller never skips this screen.
	/// </summary>
	public ScreenResult OnShow() { return ScreenResult.None; }
	/// <summary>
	/// Always agrees to hide, so the controller never leaves it closing.
	/// </summary>
	public bool OnHide() { return true; }
	public void SetInputBlocked(bool blocked) { }
	public bool IsActive() { return false; }
}
