/*
 * Records how long the player stays on each GUI screen and reports it to analytics in whole
 * minutes. Tick adds up the time. Each screen change reports the screen being left, then starts
 * the count again for the new one. On framework destruction the current screen's time is reported
 * one last time.
 */
using System;
using Svelto.Context;
using Svelto.IoC;
using Svelto.Ticker;
using UnityEngine;

sealed class SessionTimeTracker : IWaitForFrameworkDestruction, IDependenciesInjectedListener, ITickable
{
    string                      _currentScreen;
    /// <summary>
    /// Holds -1 until the first screen change resets it to 0, so reports before that use the -1
    /// starting value.
    /// </summary>
    float                       _screenTime = -1f;

    [Inject]
    internal IGuiScreenController Screens { private get; set; }

    void IDependenciesInjectedListener.OnDependenciesInjected()
    {
        // The lambda ignores the screen argument and reads the current name from the controller
        // instead.
        this.Screens.AddScreenChangedListener(screen => OnScreenChanged());
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        // The name is re-read here, so the time counted is reported under whatever screen the
        // controller currently reports.
        _currentScreen = this.Screens.GetCurrentScreenName();
        if (_currentScreen != null)
            AnalyticsEvents.LogStringStringCount(StringLookup.Get(-1237733281), _currentScreen, Mathf.CeilToInt(_screenTime / 60f));
    }

    void OnScreenChanged()
    {
        // Minutes are rounded up, so any nonzero time counts as at least one minute; 90 seconds
        // reports 2.
        if (_currentScreen != null)
            AnalyticsEvents.LogStringStringCount(StringLookup.Get(-1237733281), _currentScreen, Mathf.CeilToInt(_screenTime / 60f));
        _screenTime = 0f;
        _currentScreen = this.Screens.GetCurrentScreenName();
    }

    public void Tick(float deltaSec)
    {
        // Time keeps accumulating until the next screen change.
        _screenTime += deltaSec;
    }
}
