/*
 * Handles the StartConnectionTest lobby event by reading host, port and a config hashtable from
 * the event parameters and passing them to observers.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using LobbyServiceLayer;
using LobbyServiceLayer.Photon;

internal sealed class LobbyEventHandler : EventHandlerGeneric<Host, NetworkConfig>, IBattleEventHandler, IObservableEventHandler<Host, NetworkConfig>, ILobbyEventHandler
{
    public override LobbyEventCode GetEventCode()
    {
        return LobbyEventCode.StartConnectionTest;
    }

    protected override void HandleEvent(EventData eventData)
    {
        Dictionary<byte, object> dictionary = eventData.Parameters;
        // Keys 6, 7 and 23 must be present with these types; otherwise the lookup or cast throws.
        string host = (string) dictionary[6];
        int port = (int) dictionary[7];

        Host connectionTestHost = new Host(host, port);
        NotifyObservers(connectionTestHost, new NetworkConfig((Hashtable) dictionary[23]));
    }
}
