using Svelto.IoC;
using UnityEngine;

// The player's robot in the garage: spawned from the garage slot the world was loaded with.
internal sealed class PlayerCharacterService
{
	[Inject] internal WorldLoaderService World { private get; set; }

	internal GameObject robot;

	public void Spawn()
	{
		// Needs the world loaded first, since the robot is named after its slot.
		robot = new GameObject(World.slot.Name);
	}

	public bool IsLoaded()
	{
		return robot != null;
	}
}
