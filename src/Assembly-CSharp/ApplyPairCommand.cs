/*
 * Takes a pair of target ids through Inject, then on Execute applies the health service to one id
 * and the shield service to the other.
 */
using Svelto.Command;
using Svelto.IoC;

internal sealed class ApplyPairCommand : ICommand, IInjectableCommandWithStruct<PairedIdArgs>
{
	public ApplyPairCommand()
	{
	}

	[Inject]
	public ShieldService Shield
	{
		private get;
		set;
	}

	[Inject]
	public HealthService Health
	{
		private get;
		set;
	}

	public void Execute()
	{
		this.Health.Apply(this.healthTargetId);
		this.Shield.Apply(this.shieldTargetId);
	}

	/// <summary>
	/// Copies both ids from the args. Call it before Execute; if it never runs, Execute uses zero
	/// for both ids.
	/// </summary>
	public ICommand Inject(ref PairedIdArgs args)
	{
		this.healthTargetId = args.healthTargetId;
		this.shieldTargetId = args.shieldTargetId;
		return this;
	}

	private uint healthTargetId;

	private uint shieldTargetId;
}
