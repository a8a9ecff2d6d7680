using Svelto.Command;
using Svelto.IoC;

// Heals a machine with the destroyed cubes picked for it: its player gets back the health of those cubes.
internal sealed class HealCommandRunner : ICommand, IInjectableCommand<FireCommandData>
{
	private FireCommandData _heal;

	[Inject]
	internal PlayerStats2 Stats { private get; set; }

	[Inject]
	internal AudioService Machines { private get; set; }

	[Inject]
	internal ICubeTypeRepository CubeTypes { private get; set; }

	public ICommand Inject(FireCommandData heal)
	{
		_heal = heal;
		return this;
	}

	public void Execute()
	{
		// The player id is looked up once; every block heals that same player.
		int playerId = Machines.GetPlayerId(_heal.targetType, _heal.targetId);
		// Each block heals by its cube type's health; an empty block list heals nothing.
		foreach (BlockData block in _heal.blocks)
			Stats.Heal(_heal.targetType, playerId, CubeTypes.GetCubeHealthById((uint)block.CubeTypeId));
	}
}
