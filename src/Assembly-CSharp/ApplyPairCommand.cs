using Svelto.Command;
using Svelto.IoC;

internal sealed class ApplyPairCommand : ICommand, IInjectableCommandWithStruct<PairedIdArgs>
{
	public ApplyPairCommand()
	{
	}

	[Inject]
	public ShieldService SecondaryTarget
	{
		private get;
		set;
	}

	[Inject]
	public HealthService PrimaryTarget
	{
		private get;
		set;
	}

	public void Execute()
	{
		this.PrimaryTarget.Apply(this.primaryId);
		this.SecondaryTarget.Apply(this.secondaryId);
	}

	public ICommand Inject(ref PairedIdArgs args)
	{
		this.primaryId = args.firstId;
		this.secondaryId = args.secondId;
		return this;
	}

	private uint primaryId;

	private uint secondaryId;
}
