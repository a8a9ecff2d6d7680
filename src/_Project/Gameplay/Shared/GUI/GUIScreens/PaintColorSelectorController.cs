using Robocraft.GUI;

internal sealed class BuildModeScreenPresenter : Svelto.ES.Legacy.IComponent, IGuiState
{
    private IGuiScreenController _screenNavigator;

    private FullscreenService _fullscreenService;

    [Svelto.IoC.Inject]
    public IGuiScreenController ScreenNavigator
    {
        private get
        {
            return _screenNavigator;
        }
        set
        {
            _screenNavigator = value;
        }
    }

    [Svelto.IoC.Inject]
    public FullscreenService FullscreenService
    {
        private get
        {
            return _fullscreenService;
        }
        set
        {
            _fullscreenService = value;
        }
    }

    public GuiScreens GetScreen()
    {
        return GuiScreens.PaintColorSelector;
    }

    public TopBarStyle GetTopBarStyle()
    {
        TopBarStyle result;
        if (ScreenNavigator.__nbb411571bcf9d487e58e9be6())
        {
            result = TopBarStyle.ExitAndHelp;
        }
        else
        {
            result = TopBarStyle.Exit;
        }
        return result;
    }

    public ShortCutMode GetShortCutMode()
    {
        ShortCutMode result;
        if (ScreenNavigator.__nbb411571bcf9d487e58e9be6())
        {
            result = ShortCutMode.BuildMode;
        }
        else
        {
            result = ShortCutMode.Exit;
        }
        return result;
    }

    public bool IsTopBarVisible()
    {
        return true;
    }

    public bool IsPanelOpen()
    {
        return false;
    }

    public void SetInputBlocked(bool blocked)
    {
    }

    public bool IsMenuOpen()
    {
        return false;
    }

    public CursorMode GetPanelState()
    {
        return CursorMode.Default;
    }

    public ScreenResult GetCameraMode()
    {
        FullscreenService.aisk(true);
        return ScreenResult.None;
    }

    public bool IsInputBlocked()
    {
        FullscreenService.aisk(false);
        return true;
    }

    public bool IsInteractive()
    {
        if (FullscreenService == null)
        {
            return false;
        }
        return FullscreenService.aisl();
    }

    public void OpenBuildMode()
    {
        ScreenNavigator.ShowScreen(GuiScreens.BuildMode);
    }
}
