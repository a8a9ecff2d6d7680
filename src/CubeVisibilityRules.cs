/*
 * Decides whether a cube type appears in a build category, using the injected cube repository.
 */
using Svelto.IoC;

internal sealed class CubeVisibilityRules : CubeVisibilityBase
{
	private ICubeTypeRepository cubeLibrary;

	[Inject]
	internal ICubeTypeRepository CubeLibrary
	{
		private get
		{
			return cubeLibrary;
		}
		set
		{
			cubeLibrary = value;
		}
	}

	public bool CanPlaceCube(CubeTypeID cubeId, CubeCategory category)
	{
		return false;
	}

	/// <summary>
	/// A cube is visible only if it is active, its category equals the requested one, and its build
	/// visibility is either the default value or All; any other visibility hides it.
	/// </summary>
	public bool IsCubeVisible(CubeTypeID cubeId, CubeCategory category)
	{
		if (CubeLibrary.GetCubeTypeData(cubeId).active)
		{
			CubeCategory cubeCategory = CubeLibrary.GetCubeTypeData(cubeId).cubeData.category;
			if (cubeCategory == category && (CubeLibrary.GetBuildVisibility(cubeId) == default(BuildVisibility) || CubeLibrary.GetBuildVisibility(cubeId) == BuildVisibility.All))
			{
				return true;
			}
		}
		return false;
	}
}
