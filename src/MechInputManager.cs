using System.Collections.Generic;
using Svelto.Context;
using Svelto.IoC;

// Gives each machine that spawns the input that drives it: the main player's machine reads the player's input device.
internal class MechInputManager : IDependenciesInjectedListener, IWaitForFrameworkDestruction
{
	internal readonly Dictionary<int, IInputReceiver> inputHandlers = new Dictionary<int, IInputReceiver>();

	[Inject]
	internal WeaponService Machines { private get; set; }

	[Inject]
	internal InputSettings InputSettings { get; set; }

	[Inject]
	internal InputDeviceSource InputDeviceSource { get; set; }

	void IDependenciesInjectedListener.OnDependenciesInjected()
	{
		Machines.AddListener(OnPlayerAdded);
	}

	void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
	{
		Machines.RemoveListener(OnPlayerAdded);
	}

	protected virtual void OnPlayerAdded(EntityDiedEvent spawned)
	{
		if (spawned.IsMainPlayer)
			inputHandlers[spawned.Context.EntityId] = InputDeviceSource;
	}
}
