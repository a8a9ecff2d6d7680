/*
 * GUI state for the cube selector screen. Top bar style and shortcut mode switch to their tutorial
 * variants while the screen controller is in tutorial shortcut mode. OnShow opens a screen through
 * the navigator, PilotFashion in tutorial mode and GlobalExit otherwise, then raises the refresh
 * listeners. OnHide closes it again.
 */
using System;
using System.Runtime.CompilerServices;
using Svelto.ES.Legacy;
using Svelto.IoC;

internal sealed class ScreenComponent : IComponent, IGuiState
{
	/// <summary>
	/// Starts as an empty delegate so OnShow can invoke it with no listeners.
	/// </summary>
	private Action onRefresh = delegate
	{
	};

	private IGuiScreenController screenService;

	private ScreenNavigator screenRouter;

	public ScreenComponent()
	{
	}

	/// <summary>
	/// Synchronized locks the instance while the listener list is replaced.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddRefreshListener(Action listener)
	{
		onRefresh += listener;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveRefreshListener(Action listener)
	{
		onRefresh -= listener;
	}

	[Inject] internal IGuiScreenController ScreenService { private get { return screenService; } set { screenService = value; } }

	[Inject] internal ScreenNavigator ScreenRouter { private get { return screenRouter; } set { screenRouter = value; } }

	[SpecialName]
	public GuiScreens GetScreen()
	{
		return GuiScreens.CubeSelector;
	}

	[SpecialName]
	public TopBarStyle GetTopBarStyle()
	{
		return (ScreenService.IsTutorialShortCutMode() ? TopBarStyle.Tutorial_CubeSelector : TopBarStyle.BackTop);
	}

	[SpecialName]
	public ShortCutMode GetShortCutMode()
	{
		return (ScreenService.IsTutorialShortCutMode() ? ShortCutMode.Tutorial_CubeSelector : ShortCutMode.BackTop);
	}

	[SpecialName]
	public bool IsTopBarVisible()
	{
		return true;
	}

	[SpecialName]
	public bool IsPanelOpen()
	{
		return false;
	}

	/// <summary>
	/// This screen ignores input blocking requests.
	/// </summary>
	public void SetInputBlocked(bool blocked)
	{
	}

	[SpecialName]
	public bool IsMenuOpen()
	{
		return false;
	}

	[SpecialName]
	public CursorMode GetCursorMode()
	{
		return default(CursorMode);
	}

	public ScreenResult OnShow()
	{
		ScreenRouter.Open((!ScreenService.IsTutorialShortCutMode()) ? ScreenType.GlobalExit : ScreenType.PilotFashion);
		onRefresh();
		return default(ScreenResult);
	}

	public bool OnHide()
	{
		ScreenRouter.Close();
		return true;
	}

	public bool IsActive()
	{
		// The router is injected after construction, so before injection the screen reports itself
		// inactive instead of throwing.
		if (ScreenRouter == null)
		{
			return false;
		}
		return ScreenRouter.IsOpen();
	}
}
