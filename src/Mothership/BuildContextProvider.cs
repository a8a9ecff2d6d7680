/*
 * Hands out an AwardClockCyclesCommand built by the injected command builder on request.
 */
using Svelto.IoC;

internal sealed class BuildContextProvider : IContextProvider
{
    [Inject]
    public ICommandBuilder ContextBuilder { get; set; }

    public AwardClockCyclesCommand BuildAwardClockCyclesCommand()
    {
        return ContextBuilder.Build<AwardClockCyclesCommand>();
    }
}
