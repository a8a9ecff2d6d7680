/*
 * Turns a spawn event into an AttackMessage. The message carries the event's player id, the local
 * player id, 1 and BuildModeType.Spawn, and is handed to AwardClockCyclesCommand.
 */
using Svelto.Command;
using Svelto.Command.Dispatcher;
using Svelto.IoC;

internal sealed class SpawnRequestCommand : ICommand, IInjectableCommand, IInjectableCommand<object>
{
	public void Execute()
	{
		AttackMessage attackMessage = new AttackMessage(this.eventData.GetPlayerId(), this.PlayerInfo.GetLocalPlayerId(), 1U, BuildModeType.Spawn);
		this.Builder.Build<AwardClockCyclesCommand>().Inject(ref attackMessage).Execute();
	}

	[Inject]
	public ColliderSource PlayerInfo
	{
		private get;
		set;
	}

	[Inject]
	public ICommandBuilder Builder
	{
		private get;
		set;
	}

	public ICommand Inject(object value)
	{
		// The as cast yields null for anything that is not SpawnCommandData, and Execute then
		// throws NullReferenceException.
		this.eventData = (value as SpawnCommandData);
		return this;
	}

	private SpawnCommandData eventData;
}
