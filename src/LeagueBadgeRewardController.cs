/*
 * GUI state for the league badge reward screen. On framework initialization it loads the part
 * state through a player status request. If that state is highlighted, the cube inventory is
 * refreshed first, and IsReady turns true only when the refresh or the plain load completes; a
 * failed load clears IsReady and shows a service error. CanShowBadge needs both a screen set
 * through SetBadgeScreen and that readiness. Hiding plays an animation, and only afterwards hides
 * the screen and asks the navigator to hide the current screen.
 */
using Mothership;
using Svelto.ServiceLayer;
using Utility;

internal sealed class LeagueBadgeRewardController : Svelto.Context.IWaitForFrameworkDestruction, Svelto.Context.IWaitForFrameworkInitialization, Svelto.ES.Legacy.IComponent, IGuiState
{
	public LeagueRewardBadgeUnlockScreen BadgeScreen;
	public bool IsReady;
	private PartState partState;
	private IGuiScreenController navigator;
	private IServiceRequestFactory requestFactory;
	private CubeInventory cubeInventory;

	void Svelto.Context.IWaitForFrameworkInitialization.OnFrameworkInitialized()
	{
		LoadPartState();
	}

	void Svelto.Context.IWaitForFrameworkDestruction.OnFrameworkDestroyed()
	{
		// Dropping the screen on teardown makes CanShowBadge and IsActive return false afterwards.
		BadgeScreen = null;
	}

	[Svelto.IoC.Inject]
	public IGuiScreenController Navigator
	{
		private get
		{
			return navigator;
		}
		set
		{
			navigator = value;
		}
	}

	[Svelto.IoC.Inject]
	public IServiceRequestFactory RequestFactory
	{
		private get
		{
			return requestFactory;
		}
		set
		{
			requestFactory = value;
		}
	}

	[Svelto.IoC.Inject]
	public CubeInventory CubeInventory
	{
		private get
		{
			return cubeInventory;
		}
		set
		{
			cubeInventory = value;
		}
	}

	public GuiScreens GetScreen()
	{
		return GuiScreens.LeagueBadgeRewardsScreen;
	}

	public TopBarStyle GetTopBarStyle()
	{
		return TopBarStyle.OffScreen;
	}

	public ShortCutMode GetShortCutMode()
	{
		return ShortCutMode.AnyKeyClear;
	}

	public bool IsTopBarVisible()
	{
		return true;
	}

	public bool IsPanelOpen()
	{
		return false;
	}

	/// <summary>
	/// This state ignores input blocking.
	/// </summary>
	public void SetInputBlocked(bool blocked)
	{
	}

	public bool IsMenuOpen()
	{
		return false;
	}

	public bool CanShowBadge()
	{
		return BadgeScreen != null && IsReady;
	}

	public CursorMode GetCursorMode()
	{
		return CursorMode.Default;
	}

	private void LoadPartState()
	{
		IPlayerStatusRequest request = RequestFactory.Create<IPlayerStatusRequest>();
		request.SetAnswer(new ServiceAnswer<PartState>(delegate(PartState state)
		{
			OnPartStateLoaded(state);
		}, delegate(ServiceBehaviour behaviour)
		{
			OnPartStateFailed(behaviour);
		}));
		request.Execute();
	}

	private void OnPartStateLoaded(PartState state)
	{
		partState = state;
		if (partState.IsHighlighted)
		{
			CubeInventory.RefreshInventory(delegate
			{
				OnInventoryRefreshed();
			});
		}
		else
		{
			IsReady = true;
		}
	}

	private void OnPartStateFailed(ServiceBehaviour behaviour)
	{
		IsReady = false;
		partState = default(PartState);
		ErrorDialogueService.ShowServiceError(behaviour);
	}

	public bool HasNewBadge()
	{
		if (partState.IsActive)
		{
			return true;
		}
		return false;
	}

	public void SetBadgeScreen(LeagueRewardBadgeUnlockScreen screen)
	{
		BadgeScreen = screen;
	}

	public ScreenResult OnShow()
	{
		// Needs a badge screen to be set, and shows the slot from the last loaded part state.
		BadgeScreen.Show(partState.Slot);
		return default(ScreenResult);
	}

	public bool OnHide()
	{
		BadgeScreen.PlayHideAnimation(delegate
		{
			OnHideAnimationFinished();
		});
		// Returns false because the actual hide finishes later, in OnHideAnimationFinished.
		return false;
	}

	public bool IsActive()
	{
		return BadgeScreen != null && BadgeScreen.IsActive();
	}

	private void OnHideAnimationFinished()
	{
		BadgeScreen.Hide();
		Navigator.HideCurrentScreen(true);
	}

	private void OnInventoryRefreshed()
	{
		IsReady = true;
	}
}
