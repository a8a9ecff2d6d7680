using Svelto.ECS.Legacy;
using UnityEngine;

namespace Simulation.Hardware.Weapons
{
	// How a weapon aims: the machine's raycast, the point it aims at (or for a remote player's weapon the direction it was
	// told), whether that point is out of reach or blocked, its barrels' fire locators firing in turn, and what its shots hit.
	internal sealed class WeaponAimingMonoBehaviour : MonoBehaviour, IWeaponFireLocators, InputPart
	{
		public WeaponRaycast weaponRaycast;
		public bool aimOutOfRange;
		public bool aimBlocked;
		public Vector3 aimPoint;
		public Vector3 aimDirection;
		public Transform[] fireLocators;
		public int currentFireLocator;
		/// <summary>
		/// Room for 16 hits. Only the first hitCount entries count, and the rest may hold older
		/// data.
		/// </summary>
		public readonly CastHit[] hits = new CastHit[16];
		public int hitCount;
		private Dispatcher<InputPart, int> _hitsDispatcher;

		public void SetWeaponRaycast(WeaponRaycast raycast)
		{
			weaponRaycast = raycast;
		}

		public bool IsAimOutOfRange() { return aimOutOfRange; }

		public bool IsAimBlocked() { return aimBlocked; }

		public Vector3 GetAimPoint() { return aimPoint; }

		public Vector3 GetAimDirection() { return aimDirection; }

		public Transform GetWeaponTransform() { return transform; }

		public Transform[] GetFireLocators() { return fireLocators; }

		/// <summary>
		/// This is an index into GetFireLocators(), so keep it below that array's length.
		/// </summary>
		public int GetCurrentFireLocator() { return currentFireLocator; }

		/// <summary>
		/// Made on first request and reused after that, so every caller shares one dispatcher bound
		/// to this component.
		/// </summary>
		public Dispatcher<InputPart, int> GetHitsDispatcher()
		{
			return _hitsDispatcher ?? (_hitsDispatcher = new Dispatcher<InputPart, int>(this));
		}

		/// <summary>
		/// Returns the array itself, not a copy. Readers must stop at GetHitCount().
		/// </summary>
		public CastHit[] GetHits() { return hits; }

		public int GetHitCount() { return hitCount; }
	}
}
