/*
 * Placement rule that accepts a cube's position, rotation and type exactly when the base
 * PlacementRuleBase rule does; it also receives a PlacementValidator by injection.
 */
using Svelto.IoC;
using UnityEngine;

internal sealed class CubePlacementValidator : PlacementRuleBase
{
	private PlacementValidator placementValidator;

	public CubePlacementValidator()
	{
	}

	[Inject] internal PlacementValidator PlacementValidator { private get { return placementValidator; } set { placementValidator = value; } }

	public override bool IsPlacementValid(Vector3 position, Quaternion rotation, CubeTypeID id)
	{
		return base.IsPlacementValid(position, rotation, id);
	}
}
