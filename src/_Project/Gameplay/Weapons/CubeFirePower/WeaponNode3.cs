/*
 * Node exposing a single WeaponBody to the systems that match it.
 */
using Svelto.ECS;

internal sealed class WeaponNode3 : NodeWithID
{
	public WeaponBody weaponBody;
}
