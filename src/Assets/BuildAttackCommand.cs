/*
 * Turns an injected attack payload into an attack message and hands it to a freshly built
 * clock-cycle award command, which runs at once.
 */
using Svelto.Command;
using Svelto.Command.Dispatcher;
using Svelto.IoC;

internal sealed class BuildAttackCommand : ICommand, IInjectableCommand, IInjectableCommand<object>
{
    private AttackPayload payload;

    private ICommandBuilder commandBuilder;

    public BuildAttackCommand() {}

    [Svelto.IoC.Inject]
    public ICommandBuilder CommandBuilder
    {
        private get
        {
            return this.commandBuilder;
        }
        set
        {
            this.commandBuilder = value;
        }
    }

    /// <summary>
    /// The payload is cast with as, so anything other than an AttackPayload leaves it null and
    /// Execute then fails.
    /// </summary>
    public ICommand Inject(object data)
    {
        this.payload = (data as AttackPayload);
        return this;
    }

    public void Execute()
    {
        AttackMessage value = new AttackMessage(this.payload.playerId, this.payload.GetTargetId(), 1u, BuildModeType.SendBlueprint);
        this.CommandBuilder.Build<AwardClockCyclesCommand>().Inject(ref value).Execute();
    }
}
