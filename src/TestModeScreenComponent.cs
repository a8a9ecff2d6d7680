/// <summary>
/// Test-mode screen that, when shown, starts a test-mode match if permissions allow it and
/// otherwise returns Push. Its IGuiState queries return fixed answers: the top bar is off-screen
/// and hidden, only Esc shortcuts work, the cursor is unlocked, and the screen is never active with
/// no panel or menu open. SetInputBlocked does nothing. Permissions and CommandFactory must be
/// injected before OnShow runs.
/// </summary>
internal class TestModeScreenComponent : Svelto.ES.Legacy.IComponent, IGuiState, IAuthComponent
{
    private ConfigProvider _config;

    private ICommandBuilder _commandFactory;

    private IGuiScreenController _screenController;

    private PermissionService _permissions;

    public TestModeScreenComponent()
    {
    }

    [Svelto.IoC.Inject]
    public ConfigProvider Config
    {
        private get
        {
            return _config;
        }
        set
        {
            _config = value;
        }
    }

    [Svelto.IoC.Inject]
    public ICommandBuilder CommandFactory
    {
        protected get
        {
            return _commandFactory;
        }
        set
        {
            _commandFactory = value;
        }
    }

    [Svelto.IoC.Inject]
    public IGuiScreenController ScreenController
    {
        private get
        {
            return _screenController;
        }
        set
        {
            _screenController = value;
        }
    }

    [Svelto.IoC.Inject]
    public PermissionService Permissions
    {
        protected get
        {
            return _permissions;
        }
        set
        {
            _permissions = value;
        }
    }

    public GuiScreens GetScreen()
    {
        return GuiScreens.TestMode;
    }

    public TopBarStyle GetTopBarStyle()
    {
        return TopBarStyle.OffScreen;
    }

    public ShortCutMode GetShortCutMode()
    {
        return ShortCutMode.OnlyEsc;
    }

    public bool IsTopBarVisible()
    {
        return false;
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
        return CursorMode.Unlocked;
    }

    public bool IsActive()
    {
        return false;
    }

    public virtual ScreenResult OnShow()
    {
        // When entry is allowed, the match starts immediately and None is returned; otherwise Push
        // is returned and nothing starts.
        if (Permissions.CanEnterGameModes())
        {
            EnterTestMode();
            return ScreenResult.None;
        }
        return ScreenResult.Push;
    }

    public bool OnHide()
    {
        return true;
    }

    protected void EnterTestMode()
    {
        MatchParameters match = new MatchParameters(StringLookup.Get(-1237768517), false, GameModeType.TestMode);
        // The factory builds a TestModeCommand, which is given the match parameters and executed
        // immediately.
        CommandFactory.Build<TestModeCommand>().Inject(match).Execute();
    }
}
