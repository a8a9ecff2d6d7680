/*
 * Contract for a network event sink that registers commands per NetworkEvent. It sends
 * SerializableData reliably or unreliably to one index, to an array of indices, or with no index.
 * It also takes raw byte payloads with a typed sender.
 */
using Network.Events;
using Svelto.Command;

internal interface INetworkEventSink
{
    void RegisterCommand(Network.Events.NetworkEvent networkEvent, Svelto.Command.ICommand command);

    /// <summary>
    /// The generic form ties the registered command to a payload type T, which must derive from
    /// SerializableData.
    /// </summary>
    void RegisterCommand<T>(Network.Events.NetworkEvent networkEvent, Svelto.Command.ICommand command) where T : SerializableData;

    void SendReliableByIndex(Network.Events.NetworkEvent networkEvent, int index, SerializableData data);

    void SendReliableByIndices(Network.Events.NetworkEvent networkEvent, int[] indices, SerializableData data);

    void SendReliable(Network.Events.NetworkEvent networkEvent, SerializableData data);

    void SendUnreliableByIndex(Network.Events.NetworkEvent networkEvent, int index, SerializableData data);

    /// <summary>
    /// Takes the same arguments as SendUnreliableByIndex: an event, one int index and the data.
    /// </summary>
    void HandleEventAltTwo(Network.Events.NetworkEvent networkEvent, int index, SerializableData data);

    void SendUnreliableByIndices(Network.Events.NetworkEvent networkEvent, int[] indices, SerializableData data);

    void SendUnreliable(Network.Events.NetworkEvent networkEvent, SerializableData data);

    /// <summary>
    /// Has the same signature as HandleEventAltTwo and the send-by-index methods.
    /// </summary>
    void HandleEventAltThree(Network.Events.NetworkEvent networkEvent, int index, SerializableData data);

    /// <summary>
    /// Receives undecoded bytes together with a sender of any type T.
    /// </summary>
    void ReceiveRawEvent<T>(Network.Events.NetworkEvent networkEvent, T sender, byte[] payload);
}
