/*
 * Command that takes a ClientPingData payload through Inject and, on Execute, sends it reliably as
 * the SetClientPing network event along with its latency.
 */
using Svelto.Command;
using Svelto.IoC;

internal sealed class SetClientPingCommand : ICommand, Svelto.Command.Dispatcher.IInjectableCommand, IInjectableCommand<object>
{
    ClientPingData _command;
    INetworkEventSink networkService;

    [Inject]
    public INetworkEventSink NetworkService
    {
        private get { return this.networkService; }
        set { this.networkService = value; }
    }

    public ICommand Inject(object payload)
    {
        // `as` yields null for any other payload type, so Inject must receive a ClientPingData
        // before Execute runs.
        this._command = payload as ClientPingData;
        return this;
    }

    public void Execute()
    {
        NetworkService.SendReliableByIndex(Network.Events.NetworkEvent.SetClientPing, this._command.latency, this._command);
    }
}
