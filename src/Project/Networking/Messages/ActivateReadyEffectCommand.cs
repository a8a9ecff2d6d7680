/*
 * A command that takes a ReadyEffectData and sends it unreliably as an ActivateReadyEffect event,
 * addressed by that data's player id.
 */
using Network.Events;
using Svelto.Command;
using Svelto.IoC;

sealed class ActivateReadyEffectCommand : ICommand, Svelto.Command.Dispatcher.IInjectableCommand, IInjectableCommand<object>
{
    [Inject]
    internal INetworkEventSink EventDispatcher { private get; set; }

    ReadyEffectData readyEffectData;

    ICommand IInjectableCommand<object>.Inject(object dependency)
    {
        // The `as` cast leaves null when the object is not ReadyEffectData.
        readyEffectData = dependency as ReadyEffectData;
        return this;
    }

    void ICommand.Execute()
    {
        EventDispatcher.SendUnreliableByIndex(NetworkEvent.ActivateReadyEffect, readyEffectData.playerId, readyEffectData);
    }
}
