/*
 * Fires weapon shots at a player target once command data has been injected. Inject stores the
 * data, and Execute turns the player ID into a node ID before handing the blocks to the shot
 * dispatcher.
 */
using Svelto.Command;
using Svelto.Command.Dispatcher;
using Svelto.IoC;

internal sealed class FireWeaponCommand : ICommand, IInjectableCommand, IInjectableCommand<object>
{
	private FireCommandData fireData;

	private ShotDispatcher shotSpawner;

	private AudioService targetSelector;

	[Inject]
	internal ShotDispatcher ShotSpawner
	{
		private get
		{
			return shotSpawner;
		}
		set
		{
			shotSpawner = value;
		}
	}

	[Inject]
	internal AudioService TargetSelector
	{
		private get
		{
			return targetSelector;
		}
		set
		{
			targetSelector = value;
		}
	}

	public ICommand Inject(object data)
	{
		// Because of the "as" cast, data of any other type leaves fireData null, and Execute would
		// then throw.
		fireData = data as FireCommandData;
		return this;
	}

	public void Execute()
	{
		// Nothing fires when there are no blocks or when the target player has no node ID mapped.
		if (fireData.blocks.Count > 0 && TargetSelector.HasNodeId(Simulation.Hardware.Weapons.TargetType.Player, fireData.targetId))
		{
			int targetId = TargetSelector.GetNodeId(Simulation.Hardware.Weapons.TargetType.Player, fireData.targetId);
			ShotSpawner.Fire(fireData.blocks, targetId, fireData.targetType);
		}
	}
}
