using System;
using System.Runtime.CompilerServices;
using Svelto.ES.Legacy;
using Svelto.IoC;

internal sealed class ScreenComponent : IComponent, IGuiState
{
	private Action onRefresh = delegate
	{
	};

	private IGuiScreenController screenService;

	private ScreenNavigator screenRouter;

	public ScreenComponent()
	{
	}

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
		return (ScreenService.__nbb411571bcf9d487e58e9be6() ? TopBarStyle.Tutorial_CubeSelector : TopBarStyle.BackTop);
	}

	[SpecialName]
	public ShortCutMode GetShortCutMode()
	{
		return (ScreenService.__nbb411571bcf9d487e58e9be6() ? ShortCutMode.Tutorial_CubeSelector : ShortCutMode.BackTop);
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

	public void SetInputBlocked(bool blocked)
	{
	}

	[SpecialName]
	public bool IsMenuOpen()
	{
		return false;
	}

	[SpecialName]
	public CursorMode GetPanelState()
	{
		return default(CursorMode);
	}

	public ScreenResult GetCameraMode()
	{
		ScreenRouter.alxc((!ScreenService.__nbb411571bcf9d487e58e9be6()) ? ScreenType.GlobalExit : ScreenType.PilotFashion);
		onRefresh();
		return default(ScreenResult);
	}

	public bool IsInputBlocked()
	{
		ScreenRouter.alxd();
		return true;
	}

	public bool IsInteractive()
	{
		if (ScreenRouter == null)
		{
			return false;
		}
		return ScreenRouter.alxe();
	}
}
