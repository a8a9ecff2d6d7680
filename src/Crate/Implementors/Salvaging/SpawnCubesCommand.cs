using Simulation.Hardware.Weapons;
using Svelto.Command;
using Svelto.IoC;
using UnityEngine;

// Spawns the next cubes of a crate, from the batch's index on, side by side, each into its slot.
internal sealed class SpawnCubesCommand : ICommand, IInjectableCommand<CubeBatch>
{
	private CubeBatch _batch;

	[Inject]
	internal ICubeSpawner CubeSpawner { private get; set; }

	public ICommand Inject(CubeBatch batch)
	{
		_batch = batch;
		return this;
	}

	public void Execute()
	{
		// Each slot doubles as its x offset, so slot 3 spawns at (3, 0, 0). An Index at or past
		// Count spawns nothing.
		for (int slot = _batch.Index; slot < _batch.Indices.Count; slot++)
			_batch.Source.SetInstantiatedCube(slot, CubeSpawner.SpawnCube(new CubeTypeID(_batch.Indices[slot]), new Vector3(slot, 0f, 0f), Quaternion.identity, TargetType.Player));
	}
}
