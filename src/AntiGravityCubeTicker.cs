/*
 * Tracks the anti-gravity cubes found on registered machines and holds one shared flag saying
 * whether their functionals are enabled. The flag goes off while an alignment rectifier runs or
 * while a machine is stunned, and back on when that ends. Each tick counts the cubes that are
 * still active. When that count changes, the new count is pushed to the active cubes and the flag
 * is reapplied to every non-null cube.
 */
using Simulation;
using System.Collections.Generic;
using Svelto.Observer;
using Svelto.Ticker;
using UnityEngine;

internal sealed class AntiGravityCubeTicker : Svelto.ES.Legacy.IComponent, ITickable, IAlignmentRectifierListener
{
	/// <summary>
	/// Last active count pushed to the cubes. It starts at 0, so the first tick that finds any
	/// active cube triggers an update.
	/// </summary>
	private int activeCubeCount;
	private List<CubeAntiGravity> cubes = new List<CubeAntiGravity>();
	private bool functionalsEnabled = true;

	public void AlignmentRectifierStarted()
	{
		functionalsEnabled = false;
		ApplyFunctionalsEnabled();
	}

	public void AlignmentRectifierEnded()
	{
		functionalsEnabled = true;
		ApplyFunctionalsEnabled();
	}

	public void Register(GameObject machine, ITicker ticker, MachineStunnedObserver stunnedObserver)
	{
		CubeAntiGravity[] foundCubes = machine.GetComponentsInChildren<CubeAntiGravity>();
		// A machine with no such cubes is skipped, so neither the ticker nor the stun observer is
		// hooked up for it.
		if (foundCubes.Length == 0)
		{
			return;
		}
		cubes.AddRange(foundCubes);
		ticker.Add(this);
		stunnedObserver.AddAction(new ObserverAction<MachineStunnedData>(OnMachineStunned));
	}

	private void OnMachineStunned(ref MachineStunnedData data)
	{
		functionalsEnabled = !data.isStunned;
		ApplyFunctionalsEnabled();
	}

	public void Tick(float deltaTime)
	{
		// Destroyed Unity objects compare equal to null, so they are dropped here before counting
		// and indexing.
		cubes.RemoveAll(delegate(CubeAntiGravity cube)
		{
			return cube == null;
		});
		int activeCount = 0;
		for (int i = 0; i < cubes.Count; i++)
		{
			if (cubes[i].gameObject.activeSelf)
			{
				activeCount++;
			}
		}
		if (activeCubeCount != activeCount)
		{
			UpdateHeliumCount(activeCount);
			ApplyFunctionalsEnabled();
		}
	}

	private void UpdateHeliumCount(int count)
	{
		activeCubeCount = count;
		for (int i = 0; i < cubes.Count; i++)
		{
			CubeAntiGravity cube = cubes[i];
			if (cube.gameObject.activeSelf)
			{
				// Only active cubes receive the new count; inactive ones keep whatever count they
				// last had.
				cube.numberHeliumCubes = count;
			}
		}
	}

	private void ApplyFunctionalsEnabled()
	{
		for (int i = 0; i < cubes.Count; i++)
		{
			CubeAntiGravity cube = cubes[i];
			if (null != cube)
			{
				cube.SetFunctionalsEnabled(functionalsEnabled);
			}
		}
	}
}
