/*
 * A GUI state whose visibility is tied to the fullscreen service. Showing it turns fullscreen on,
 * hiding it turns fullscreen off, and IsActive reports the service's fullscreen flag. The top bar
 * style and shortcut mode depend on whether the navigator is in tutorial shortcut mode.
 * OpenBuildMode hands control to the BuildMode screen through the navigator.
 */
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

    /// <summary>
    /// Reports PaintColorSelector as this state's screen identifier, not BuildMode.
    /// </summary>
    public GuiScreens GetScreen()
    {
        return GuiScreens.PaintColorSelector;
    }

    public TopBarStyle GetTopBarStyle()
    {
        TopBarStyle result;
        // In tutorial shortcut mode the top bar gets a help button next to exit; otherwise it
        // shows exit only.
        if (ScreenNavigator.IsTutorialShortCutMode())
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
        // Tutorial mode keeps the BuildMode shortcut set; outside it only the exit shortcut
        // applies.
        if (ScreenNavigator.IsTutorialShortCutMode())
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

    public CursorMode GetCursorMode()
    {
        return CursorMode.Default;
    }

    public ScreenResult OnShow()
    {
        FullscreenService.SetFullscreen(true);
        return ScreenResult.None;
    }

    public bool OnHide()
    {
        FullscreenService.SetFullscreen(false);
        return true;
    }

    public bool IsActive()
    {
        // Lets IsActive be asked before the service has been injected, answering false instead of
        // throwing.
        if (FullscreenService == null)
        {
            return false;
        }
        return FullscreenService.IsFullscreen();
    }

    public void OpenBuildMode()
    {
        ScreenNavigator.ShowScreen(GuiScreens.BuildMode);
    }
}
