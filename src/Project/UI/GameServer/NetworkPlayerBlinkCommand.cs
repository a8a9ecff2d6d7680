/*
 * A command that receives a PlayerBlinkEvent, copies its blink flag and player id into a reused
 * NetworkPlayerBlinkedData, and dispatches that data by ref.
 */
using Simulation;
using Svelto.Command;
using Svelto.IoC;

sealed class NetworkPlayerBlinkCommand : ICommand, Svelto.Command.Dispatcher.IInjectableCommand, IInjectableCommand<object>
{
    PlayerBlinkEvent blinkEvent;
    /// <summary>
    /// One data instance per command, overwritten on every Execute.
    /// </summary>
    NetworkPlayerBlinkedData playerBlinkedData = new NetworkPlayerBlinkedData(false, 0);

    [Inject]
    internal PlayerBlinkDispatcher PlayerBlinkDispatcher { private get; set; }

    ICommand IInjectableCommand<object>.Inject(object dependency)
    {
        blinkEvent = dependency as PlayerBlinkEvent;
        return this;
    }

    void ICommand.Execute()
    {
        playerBlinkedData.SetValues(blinkEvent.blinked, blinkEvent.playerId);
        PlayerBlinkDispatcher.Dispatch(ref playerBlinkedData);
    }
}
