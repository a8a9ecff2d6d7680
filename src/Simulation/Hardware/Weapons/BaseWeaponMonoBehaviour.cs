using UnityEngine;

namespace Simulation.Hardware.Weapons
{
	// A weapon cube on a machine: the item it is.
	internal class BaseWeaponMonoBehaviour : MonoBehaviour, AmmoPart
	{
		public ItemDescriptor itemDescriptor { get; set; }
	}
}
