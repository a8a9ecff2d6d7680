using Network.Events;
using Svelto.Command;
using Svelto.IoC;

class AwardClockCyclesCommand : ICommand, IInjectableCommandWithStruct<AttackMessage>
{
    readonly oa awardData;
    int attackerId;
    int targetId;
    BuildModeType buildModeType;
    uint hitAmount;

    public AwardClockCyclesCommand()
    {
        awardData = new oa(-1, 0f);
    }

    [Inject]
    public CommandBus NetworkDispatcher { private get; set; }

    [Inject]
    public btw ClockCycleCalculator { private get; set; }

    public virtual void Execute()
    {
        float clockCycles;
        if (ClockCycleCalculator.ypz(attackerId, targetId, buildModeType, hitAmount, out clockCycles) && clockCycles > 0f)
        {
            awardData.iec(attackerId, clockCycles, buildModeType);
            NetworkDispatcher.SendReliable(NetworkEvent.AwardClockCyclesRequest, awardData);
        }
    }

    public ICommand Inject(ref AttackMessage message)
    {
        attackerId = message.nwa;
        targetId = message.nwb;
        hitAmount = message.nwd;
        buildModeType = message.nwc;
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
