using System;
using Svelto.Context;
using Svelto.IoC;
using Svelto.Ticker;
using UnityEngine;

sealed class SessionTimeTracker : IWaitForFrameworkDestruction, IDependenciesInjectedListener, ITickable
{
    string                      _contender;
    float                       _totalTime = -1f;

    [Inject]
    internal IGuiScreenController Store { private get; set; }

    void IDependenciesInjectedListener.OnDependenciesInjected()
    {
        this.Store.AddScreenChangedListener(screen => CountUp());
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        _contender = this.Store.GetCurrentScreenName();
        if (_contender != null)
            AnalyticsEvents.LogStringStringCount(StringLookup.Get(-1237733281), _contender, Mathf.CeilToInt(_totalTime / 60f));
    }

    void CountUp()
    {
        if (_contender != null)
            AnalyticsEvents.LogStringStringCount(StringLookup.Get(-1237733281), _contender, Mathf.CeilToInt(_totalTime / 60f));
        _totalTime = 0f;
        _contender = this.Store.GetCurrentScreenName();
    }

    public void Tick(float deltaSec)
    {
        _totalTime += deltaSec;
    }
}
