using Simulation;
using Svelto.Command;
using Svelto.IoC;

sealed class NetworkPlayerBlinkCommand : ICommand, Svelto.Command.Dispatcher.IInjectableCommand, IInjectableCommand<object>
{
    dim blinkEvent;
    NetworkPlayerBlinkedData playerBlinkedData = new NetworkPlayerBlinkedData(false, 0);

    [Inject]
    internal fw PlayerBlinkDispatcher { private get; set; }

    ICommand IInjectableCommand<object>.Inject(object dependency)
    {
        blinkEvent = dependency as dim;
        return this;
    }

    void ICommand.Execute()
    {
        playerBlinkedData.SetValues(blinkEvent.aitu, blinkEvent.aitv);
        PlayerBlinkDispatcher.Dispatch(ref playerBlinkedData);
    }
}
