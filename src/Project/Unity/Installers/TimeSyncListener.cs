/*
 * Caches the latest timing values pushed by three services: sync time, match time, session key and
 * current server time. Listeners are attached after injection and detached when the framework is
 * destroyed. The getters only return the cached values and never query the services. A uint of
 * uint.MaxValue means that value has not arrived yet.
 */
using System;
using Svelto.Context;
using Svelto.IoC;

sealed class TimeSyncListener : IWaitForFrameworkDestruction, IDependenciesInjectedListener
{
    /// <summary>
    /// Stays null until the first session key is received.
    /// </summary>
    string sessionKey;
    /// <summary>
    /// uint.MaxValue marks not-yet-received for all three times.
    /// </summary>
    uint currentTime = uint.MaxValue;
    uint syncTime = uint.MaxValue;
    uint matchTime = uint.MaxValue;

    [Inject]
    internal HealthService NetworkClockService { private get; set; }

    [Inject]
    internal ServerClock ServerTimeService { private get; set; }

    [Inject]
    internal MatchClock MatchTimeService { private get; set; }

    void IDependenciesInjectedListener.OnDependenciesInjected()
    {
        NetworkClockService.AddSyncTimeListener(new Action<uint>(OnSyncTimeReceived));
        MatchTimeService.AddMatchTimeListener(new Action<uint>(OnMatchTimeReceived));
        ServerTimeService.AddSessionKeyListener(new Action<string>(OnSessionKeyReceived));
        // Current time arrives two ways: this change notification pulls GetTime, while the time
        // listener below receives a pushed value. The later call wins.
        ServerTimeService.AddTimeChangedListener(new Action(OnTimeChanged));
        ServerTimeService.AddTimeListener(new Action<uint>(OnCurrentTimeReceived));
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        // The new delegates compare equal by target and method to those added, so removal works.
        MatchTimeService.RemoveMatchTimeListener(new Action<uint>(OnMatchTimeReceived));
        NetworkClockService.RemoveSyncTimeListener(new Action<uint>(OnSyncTimeReceived));
        ServerTimeService.RemoveSessionKeyListener(new Action<string>(OnSessionKeyReceived));
        ServerTimeService.RemoveTimeChangedListener(new Action(OnTimeChanged));
        ServerTimeService.RemoveTimeListener(new Action<uint>(OnCurrentTimeReceived));
    }

    void OnCurrentTimeReceived(uint data)
    {
        currentTime = data;
    }
    
    public void GetMatchTime(out uint data)
    {
        data = matchTime;
    }

    public void GetSyncTime(out uint data)
    {
        data = syncTime;
    }

    public void GetSessionKey(out string data)
    {
       data = sessionKey;
    }

    public uint GetCurrentTime()
    {
        return currentTime;
    }

    void OnTimeChanged()
    {
        currentTime = ServerTimeService.GetTime();
    }

    void OnSyncTimeReceived(uint data)
    {
        syncTime = data;
    }

    void OnSessionKeyReceived(string data)
    {
        sessionKey = data;
    }

    void OnMatchTimeReceived(uint data)
    {
        matchTime = data;
    }
}
