using System;

// Tells its listeners when a player's machine dies (true) or comes back (false).
internal sealed class PlayerDeathNotifier : IIntBoolEvents
{
    Action<int, bool> _listeners;

    public void AddListener(Action<int, bool> listener) { _listeners += listener; }

    public void RemoveListener(Action<int, bool> listener) { _listeners -= listener; }

    internal void Notify(int playerId, bool isDead) { if (_listeners != null) _listeners(playerId, isDead); }
}
