using Network.Events;
using Svelto.Command;
using Svelto.IoC;

// Reports a shot's damage to a target to the game server, under the event of the target's kind.
internal abstract class TargetingCommand : ICommand
{
	private ShotDamageData _attack;

	[Inject]
	internal INetworkEventSink Events { private get; set; }

	protected abstract NetworkEvent Event { get; }

	/// <summary>
	/// Keeps the reference. The engine reuses one ShotDamageData, so call Execute before it is set
	/// again.
	/// </summary>
	public ICommand Inject(ShotDamageData attack)
	{
		_attack = attack;
		return this;
	}

	public void Execute()
	{
		// Sent reliably; each subclass only chooses the event for its target kind.
		Events.SendReliable(Event, _attack);
	}
}

internal sealed class DefaultTargetingCommand : TargetingCommand
{
	protected override NetworkEvent Event { get { return NetworkEvent.HitPlayer; } }
}

internal sealed class TeamBaseTargetingCommand : TargetingCommand
{
	protected override NetworkEvent Event { get { return NetworkEvent.HitTeamBase; } }
}

internal sealed class FusionTowerTargetingCommand : TargetingCommand
{
	protected override NetworkEvent Event { get { return NetworkEvent.HitFusionTower; } }
}
