/*
 * Keeps the CubeSnapshot handed to Inject and, on Execute, replays its fields through the
 * inherited ExecuteRequest, so Inject must run first.
 */
using Svelto.Command;
using Svelto.Command.Dispatcher;

internal class ExecuteRequestCommand : RequestCommandBase, ICommand, IInjectableCommand
{
    private CubeSnapshot snapshot;

    public ICommand Inject(object model)
    {
        snapshot = model as CubeSnapshot;
        return this;
    }

    public void Execute()
    {
        ExecuteRequest(snapshot.Kind, snapshot.Slot, null, snapshot.Position, snapshot.Rotation, snapshot.Label, snapshot.Quantity, false);
    }
}
