using System;
using Svelto.Context;
using Svelto.IoC;

sealed class TimeSyncListener : IWaitForFrameworkDestruction, IDependenciesInjectedListener
{
    string sessionKey;
    uint currentTime = uint.MaxValue;
    uint syncTime = uint.MaxValue;
    uint matchTime = uint.MaxValue;

    [Inject]
    internal HealthService NetworkClockService { private get; set; }

    [Inject]
    internal dmn ServerTimeService { private get; set; }

    [Inject]
    internal avf MatchTimeService { private get; set; }

    void IDependenciesInjectedListener.OnDependenciesInjected()
    {
        NetworkClockService.__n7e451a00fa2599afc1945585(new Action<uint>(OnSyncTimeReceived));
        MatchTimeService.__n478a92ee2d213e6d8f5a843b(new Action<uint>(OnMatchTimeReceived));
        ServerTimeService.akcl(new Action<string>(OnSessionKeyReceived));
        ServerTimeService.ajzk(new Action(OnTimeChanged));
        ServerTimeService.ajzg(new Action<uint>(OnCurrentTimeReceived));
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        MatchTimeService.__n779adbcfc683661cb77aaf58(new Action<uint>(OnMatchTimeReceived));
        NetworkClockService.__n7e27bfad031d6e0a06ec8b6f(new Action<uint>(OnSyncTimeReceived));
        ServerTimeService.akcm(new Action<string>(OnSessionKeyReceived));
        ServerTimeService.ajzl(new Action(OnTimeChanged));
        ServerTimeService.ajzh(new Action<uint>(OnCurrentTimeReceived));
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
        currentTime = ServerTimeService.akbz();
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
