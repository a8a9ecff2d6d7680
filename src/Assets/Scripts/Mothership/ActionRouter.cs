/*
 * Records launch and login milestones. Each public method passes one ActionTracker constant to the
 * tracker and then writes the same value to the console through LogAction. Nothing checks the
 * order of the calls, so the tracker and the log receive the milestones in whatever order callers
 * invoke them. One tracker instance is shared by every call on a router.
 */
using System;

internal sealed class ActionRouter
{
    /// <summary>
    /// Created in the constructor and never replaced, so every milestone sent through this router
    /// reaches the same tracker.
    /// </summary>
    ActionTracker _tracker;

    public ActionRouter()
    {
        _tracker = new ActionTracker();
    }

    public void GameLaunched()
    {
        _tracker.Track(ActionTracker.GameLaunched);
        LogAction(ActionTracker.GameLaunched);
    }

    public void LoginScreenOpened()
    {
        _tracker.Track(ActionTracker.LoginScreenOpened);
        LogAction(ActionTracker.LoginScreenOpened);
    }

    public void LoginRequested()
    {
        _tracker.Track(ActionTracker.LoginRequested);
        LogAction(ActionTracker.LoginRequested);
    }

    public void Authenticated()
    {
        _tracker.Track(ActionTracker.Authenticated);
        LogAction(ActionTracker.Authenticated);
    }

    public void AntiCheatConnected()
    {
        _tracker.Track(ActionTracker.AntiCheatConnected);
        LogAction(ActionTracker.AntiCheatConnected);
    }

    public void AntiCheatValidated()
    {
        _tracker.Track(ActionTracker.AntiCheatValidated);
        LogAction(ActionTracker.AntiCheatValidated);
    }

    public void VersionValid()
    {
        _tracker.Track(ActionTracker.VersionValid);
        LogAction(ActionTracker.VersionValid);
    }

    public void VersionVerified()
    {
        _tracker.Track(ActionTracker.VersionVerified);
        LogAction(ActionTracker.VersionVerified);
    }

    public void ServerStatusChecked()
    {
        _tracker.Track(ActionTracker.ServerStatusChecked);
        LogAction(ActionTracker.ServerStatusChecked);
    }

    public void ServerConfigRequested()
    {
        _tracker.Track(ActionTracker.ServerConfigRequested);
        LogAction(ActionTracker.ServerConfigRequested);
    }

    public void ServerConfigLoaded()
    {
        _tracker.Track(ActionTracker.ServerConfigLoaded);
        LogAction(ActionTracker.ServerConfigLoaded);
    }

    public void UserValidated()
    {
        _tracker.Track(ActionTracker.UserValidated);
        LogAction(ActionTracker.UserValidated);
    }

    public void PlayerSetUp()
    {
        _tracker.Track(ActionTracker.PlayerSetUp);
        LogAction(ActionTracker.PlayerSetUp);
    }

    public void PlayerLevelValidated()
    {
        _tracker.Track(ActionTracker.PlayerLevelValidated);
        LogAction(ActionTracker.PlayerLevelValidated);
    }

    /// <summary>
    /// Writes the action after a prefix that StringLookup returns for a fixed key. It runs after
    /// Track, so a log line appears only if the tracker call returned without throwing.
    /// </summary>
    void LogAction(string action)
    {
        Utility.Console.Log(StringLookup.Get(-1237728954) + action);
    }
}
