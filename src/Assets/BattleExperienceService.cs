/*
 * A GUI state for the battle experience screen. On injection it requests the previous battle for
 * the current user name; a successful answer sets _lastBattle, which makes IsReady true.
 * HasExperience reads that answer, so callers check IsReady first. OnShow sets both flags, but
 * OnHide clears only _showing, so after one display HasExperience answers false for good.
 */
using SocialServiceLayer.Photon;
using Svelto.IoC;
using Svelto.ServiceLayer;

// The experience of the player's last battle: loaded as the service is made, and shown on its screen once, until the
// player closes it.
internal sealed class BattleExperienceService : IGuiState, IDependenciesInjectedListener
{
	[Inject] internal IServiceRequestFactory RequestFactory { private get; set; }

	GetNewPreviousBattleRequestData _lastBattle;
	bool _shown, _showing;

	void IDependenciesInjectedListener.OnDependenciesInjected()
	{
		IPreviousBattleRequest request = RequestFactory.Create<IPreviousBattleRequest, string>(Authentication.User.Instance().Username);
		// On failure the service error dialogue shows and _lastBattle stays null, so IsReady stays
		// false.
		request.SetAnswer(new ServiceAnswer<GetNewPreviousBattleRequestData>(battle => _lastBattle = battle, ErrorDialogueService.ShowServiceError));
		request.Execute();
	}

	public bool IsReady()
	{
		return _lastBattle != null;
	}

	public bool HasExperience()
	{
		// With 0 experience earned this is false before any display; with 120 it is true until
		// OnShow.
		return !_shown && _lastBattle.ExperienceEarned > 0;
	}

	public GuiScreens GetScreen()
	{
		return GuiScreens.BattleExperienceScreen;
	}

	public TopBarStyle GetTopBarStyle()
	{
		return TopBarStyle.OffScreen;
	}

	public ShortCutMode GetShortCutMode()
	{
		// Under AnyKeyClear, GuiScreenController's Tick hides this screen on any key or click.
		return ShortCutMode.AnyKeyClear;
	}

	public bool IsTopBarVisible()
	{
		return false;
	}

	public bool IsPanelOpen()
	{
		return _showing;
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
		_shown = _showing = true;
		return ScreenResult.None;
	}

	public bool OnHide()
	{
		_showing = false;
		// Answering true lets the controller close the screen at once rather than later.
		return true;
	}

	public void SetInputBlocked(bool blocked)
	{
	}

	public bool IsActive()
	{
		return _showing;
	}
}
