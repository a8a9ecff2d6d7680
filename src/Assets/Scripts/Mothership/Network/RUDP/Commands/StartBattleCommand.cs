/*
 * Command that, given a SpawnCommandData payload, builds an AttackMessage and runs an
 * AwardClockCyclesCommand with it. The message holds the payload's player id, the local player id,
 * the literal 1u and BuildModeType.StartBattle.
 */
using Svelto.Command;
using Svelto.IoC;

internal sealed class StartBattleCommand : ICommand, Svelto.Command.Dispatcher.IInjectableCommand, IInjectableCommand<object>
{
    SpawnCommandData _command;
    ColliderSource _players;
    ICommandBuilder _commandBuilder;

    [Inject]
    public ColliderSource Players
    {
        private get { return this._players; }
        set { this._players = value; }
    }

    [Inject]
    public ICommandBuilder CommandBuilder
    {
        private get { return this._commandBuilder; }
        set { this._commandBuilder = value; }
    }

    public ICommand Inject(object payload)
    {
        // Execute needs a SpawnCommandData here, because any other payload type leaves _command
        // null.
        this._command = payload as SpawnCommandData;
        return this;
    }

    public void Execute()
    {
        AttackMessage message = new AttackMessage(
            _command.GetPlayerId(),
            Players.GetLocalPlayerId(),
            1u,
            BuildModeType.StartBattle);

        // The message is passed by ref to the built command, which executes before this method
        // returns.
        CommandBuilder
            .Build<AwardClockCyclesCommand>()
            .Inject(ref message)
            .Execute();
    }
}
