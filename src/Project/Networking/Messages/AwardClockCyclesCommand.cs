/*
 * Awards clock cycles for a hit. Attacker, target, hit amount and build mode arrive through Inject
 * from an AttackMessage or through SetParameters. Execute asks ClockCycleService for the cycles
 * and sends a reliable AwardClockCyclesRequest only when the lookup succeeds with a positive
 * amount.
 */
using Network.Events;
using Svelto.Command;
using Svelto.IoC;

class AwardClockCyclesCommand : ICommand, IInjectableCommandWithStruct<AttackMessage>
{
    readonly ClockCyclesAwardData awardData;
    int attackerId;
    int targetId;
    BuildModeType buildModeType;
    uint hitAmount;

    public AwardClockCyclesCommand()
    {
        // A single award object is allocated per command and refilled on each Execute, rather than
        // built per send.
        awardData = new ClockCyclesAwardData(-1, 0f);
    }

    [Inject]
    public CommandBus NetworkDispatcher { private get; set; }

    [Inject]
    public ClockCycleService ClockCycleCalculator { private get; set; }

    public virtual void Execute()
    {
        float clockCycles;
        // Nothing is sent when the lookup fails or yields zero or less.
        if (ClockCycleCalculator.TryGetClockCycles(attackerId, targetId, buildModeType, hitAmount, out clockCycles) && clockCycles > 0f)
        {
            awardData.SetValues(attackerId, clockCycles, buildModeType);
            NetworkDispatcher.SendReliable(NetworkEvent.AwardClockCyclesRequest, awardData);
        }
    }

    public ICommand Inject(ref AttackMessage message)
    {
        attackerId = message.attackerId;
        targetId = message.targetId;
        hitAmount = message.hitAmount;
        buildModeType = message.buildModeType;
        return this;
    }

    public void SetParameters(int attackerId, int targetId, uint hitAmount, BuildModeType buildModeType)
    {
        this.attackerId = attackerId;
        this.targetId = targetId;
        this.hitAmount = hitAmount;
        this.buildModeType = buildModeType;
    }
}
