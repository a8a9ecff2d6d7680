using Svelto.Command;
using Svelto.IoC;

// Enters test mode: the world switches to the given match.
internal sealed class TestModeCommand : ICommand, IInjectableCommand<MatchParameters>
{
	private MatchParameters _match;

	[Inject]
	internal WorldSwitchInfo WorldSwitch { private get; set; }

	public ICommand Inject(MatchParameters match)
	{
		_match = match;
		return this;
	}

	public void Execute()
	{
		WorldSwitch.SwitchTo(_match);
	}
}
