using Svelto.IoC;

internal sealed class BuildContextProvider : IContextProvider
{
    [Inject]
    public ICommandBuilder ContextBuilder { get; set; }

    public AwardClockCyclesCommand BuildHud()
    {
        return ContextBuilder.Build<AwardClockCyclesCommand>();
    }
}
