/*
 * Opens and closes the friend screen's main panel in response to social messages. It also forwards
 * messages to the screen and switches it between minimised and maximised when the window height
 * crosses the screen's threshold. Opening saves the navigator's shortcut mode and switches to
 * AllExceptEsc. Closing restores that mode and bubbles a FriendScreenClosed message.
 * SetFriendScreen must be called before any other member, since every one of them dereferences the
 * stored screen.
 */
using System;

internal sealed class FriendScreenController : IDependenciesInjectedListener
{
    private Mothership.FriendScreen _friendScreen;

    /// <summary>
    /// Written only when the panel opens and read back by CloseFriendScreen, so a close restores
    /// whatever mode was active before the last open.
    /// </summary>
    private ShortCutMode _previousShortCutMode;

    private IGuiScreenController _screenNavigator;

    private Svelto.ServiceLayer.IServiceRequestFactory _requestFactory;

    /// <summary>
    /// Starts as an empty delegate so HideScreen can invoke it without a null check.
    /// </summary>
    public Action<IAnchorUISource> onAnchorRequested = delegate { };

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
    public Svelto.ServiceLayer.IServiceRequestFactory RequestFactory
    {
        private get
        {
            return _requestFactory;
        }
        set
        {
            _requestFactory = value;
        }
    }

    public void OnDependenciesInjected()
    {
    }

    public void SetFriendScreen(Mothership.FriendScreen friendScreen)
    {
        _friendScreen = friendScreen;
    }

    public bool IsScreenActive()
    {
        return _friendScreen.IsActive();
    }

    /// <summary>
    /// Unlike CloseFriendScreen, this hides the panel without restoring the saved shortcut mode or
    /// bubbling a close message.
    /// </summary>
    public ScreenResult HideScreen()
    {
        onAnchorRequested(_friendScreen);
        _friendScreen.HideMainPanel();
        return ScreenResult.None;
    }

    public void OnGuiMessage(Robocraft.GUI.GenericComponentMessage message)
    {
    }

    public void OnSocialMessage(Mothership.SocialMessage message)
    {
        switch (message.messageDispatched)
        {
            // Acts as a toggle: the message opens the panel when it is hidden and closes it when
            // it is shown.
            case Mothership.SocialMessageType.MaximizeFriendScreen:
                if (!_friendScreen.IsActive())
                {
                    _previousShortCutMode = ScreenNavigator.GetShortCutMode();
                    ScreenNavigator.SetShortCutMode(ShortCutMode.AllExceptEsc);
                    _friendScreen.ShowMainPanel();
                }
                else
                {
                    CloseFriendScreen();
                }
                break;
            case Mothership.SocialMessageType.MaximizeClanScreen:
                CloseFriendScreen();
                break;
            case Mothership.SocialMessageType.ClickedOutsideSocial:
                CloseFriendScreen();
                break;
            case Mothership.SocialMessageType.CloseSocialScreens:
                // Only a CloseSocialScreens message whose detail equals this particular looked-up
                // string closes the friend screen; any other detail is ignored.
                if (message.extraDetails == StringLookup.Get(-1237766175))
                {
                    CloseFriendScreen();
                }
                break;
        }
    }

    private void CloseFriendScreen()
    {
        // Because of this guard, closing an already hidden panel neither restores the saved mode a
        // second time nor sends a duplicate FriendScreenClosed.
        if (_friendScreen.IsActive())
        {
            ScreenNavigator.SetShortCutMode(_previousShortCutMode);
            _friendScreen.HideMainPanel();
            _friendScreen.BubbleMessageUp(new Mothership.SocialMessage(Mothership.SocialMessageType.FriendScreenClosed, string.Empty, null));
        }
    }

    public void ForwardSocialMessage(Mothership.SocialMessage message)
    {
        if (message != null)
        {
            _friendScreen.SendFriendMessage(message);
        }
    }

    public void OnScreenSizeChanged(int previousHeight, int newHeight)
    {
        // Reacts only when the height crosses the threshold. With a threshold of 700, a change
        // from 800 to 700 minimises, 700 to 701 maximises, and 800 to 750 does nothing.
        if (previousHeight > _friendScreen.screenSizeSwitchHeight && newHeight <= _friendScreen.screenSizeSwitchHeight)
        {
            _friendScreen.Minimize();
        }
        else if (previousHeight <= _friendScreen.screenSizeSwitchHeight && newHeight > _friendScreen.screenSizeSwitchHeight)
        {
            _friendScreen.Maximize();
        }
    }
}
