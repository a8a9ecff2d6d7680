using Network.Events;
using Svelto.Command;

internal interface INetworkEventSink
{
    void SendEvent(Network.Events.NetworkEvent networkEvent, Svelto.Command.ICommand command);

    void SendEvent<T>(Network.Events.NetworkEvent networkEvent, Svelto.Command.ICommand command) where T : SerializableData;

    void HandleEventByIndex(Network.Events.NetworkEvent networkEvent, int index, SerializableData data);

    void HandleEventByIndices(Network.Events.NetworkEvent networkEvent, int[] indices, SerializableData data);

    void HandleEvent(Network.Events.NetworkEvent networkEvent, SerializableData data);

    void HandleEventAlt(Network.Events.NetworkEvent networkEvent, int index, SerializableData data);

    void HandleEventAltTwo(Network.Events.NetworkEvent networkEvent, int index, SerializableData data);

    void HandleEventAltIndices(Network.Events.NetworkEvent networkEvent, int[] indices, SerializableData data);

    void HandleEventAltSimple(Network.Events.NetworkEvent networkEvent, SerializableData data);

    void HandleEventAltThree(Network.Events.NetworkEvent networkEvent, int index, SerializableData data);

    void ReceiveRawEvent<T>(Network.Events.NetworkEvent networkEvent, T sender, byte[] payload);
}
