// Stand-in for Svelto.Ticker's UnityTicker: a MonoBehaviour on its own GameObject calling Tick in Update, LateTick in LateUpdate, PhysicsTick in FixedUpdate.
using System.Collections.Generic;
using UnityEngine;

namespace Svelto.Ticker
{
	public sealed class UnityTicker : ITicker
	{
		readonly TickBehaviour _behaviour;
		public UnityTicker()
		{
			GameObject go = new GameObject("SveltoTicker");
			Object.DontDestroyOnLoad(go);
			_behaviour = go.AddComponent<TickBehaviour>();
		}
		public void Add(ITickableBase tickable)
		{
			if (tickable is ITickable t) _behaviour.ticked.Add(t);
			if (tickable is ILateTickable l) _behaviour.lateTicked.Add(l);
			if (tickable is IPhysicallyTickable p) _behaviour.physicallyTicked.Add(p);
		}
	}
	// Each pass runs over a copy, so tickables may add tickables while being ticked.
	public sealed class TickBehaviour : MonoBehaviour
	{
		internal readonly List<ITickable> ticked = new List<ITickable>();
		internal readonly List<ILateTickable> lateTicked = new List<ILateTickable>();
		internal readonly List<IPhysicallyTickable> physicallyTicked = new List<IPhysicallyTickable>();
		void Update() { foreach (ITickable t in ticked.ToArray()) t.Tick(Time.deltaTime); }
		void LateUpdate() { foreach (ILateTickable t in lateTicked.ToArray()) t.LateTick(Time.deltaTime); }
		void FixedUpdate() { foreach (IPhysicallyTickable t in physicallyTicked.ToArray()) t.PhysicsTick(Time.deltaTime); }
	}
}
