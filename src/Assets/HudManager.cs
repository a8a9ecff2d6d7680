using System;
using Svelto.IoC;

// The garage HUD: its loading bar, ready once the player's robot it shows is loaded, busy until activated; then
// prepared, laid out and shown. It is the garage screen, the start screen.
internal sealed class HudManager : IGuiState
{
	[Inject] internal PlayerCharacterService Player { private get; set; }

	internal bool loading, active, laidOut, shown;

	public void SetLoading(bool isLoading)
	{
		loading = isLoading;
	}

	public bool IsReady()
	{
		return Player.IsLoaded();
	}

	public void Activate()
	{
		active = true;
	}

	public bool IsBusy()
	{
		// Busy until Activate; nothing here sets active back to false.
		return !active;
	}

	/// <summary>
	/// Activates and calls back at once, on the same call; onPrepared must not be null.
	/// </summary>
	public void Prepare(Action onPrepared)
	{
		Activate();
		onPrepared();
	}

	public void ApplyLayout()
	{
		laidOut = true;
	}

	public void Show()
	{
		shown = true;
	}

	public GuiScreens GetScreen()
	{
		return GuiScreens.Garage;
	}

	public TopBarStyle GetTopBarStyle()
	{
		return TopBarStyle.ExitAndHelp;
	}

	public ShortCutMode GetShortCutMode()
	{
		return ShortCutMode.AllShortCuts;
	}

	public bool IsTopBarVisible()
	{
		return true;
	}

	public bool IsPanelOpen()
	{
		return false;
	}

	public bool IsMenuOpen()
	{
		return false;
	}

	public CursorMode GetCursorMode()
	{
		return CursorMode.Default;
	}

	public ScreenResult OnShow()
	{
		Show();
		return ScreenResult.None;
	}

	public bool OnHide()
	{
		shown = false;
		return true;
	}

	/// <summary>
	/// Input blocking has no effect on this screen.
	/// </summary>
	public void SetInputBlocked(bool blocked)
	{
	}

	/// <summary>
	/// Active means shown: OnShow sets it and OnHide clears it.
	/// </summary>
	public bool IsActive()
	{
		return shown;
	}
}
