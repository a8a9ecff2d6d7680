using System;
using Svelto.DataStructures;
using Svelto.IoC;
using Svelto.ServiceLayer;

// The cube catalogue: each cube type's rarity, cost and value from the server's rarity table, which it asks for as it
// is made (loaded once that answers), and its level from the cube type repository.
internal sealed class CubeCatalog : ICubeCatalog, IDependenciesInjectedListener
{
	[Inject] internal IServiceRequestFactory RequestFactory { private get; set; }
	[Inject] internal ICubeTypeRepository CubeTypes { private get; set; }

	ReadOnlyDictionary<uint, CubeRarityData> _rarities;
	Action _onLoaded = delegate { };

	void IDependenciesInjectedListener.OnDependenciesInjected()
	{
		ICubeRarityRequest request = RequestFactory.Create<ICubeRarityRequest>();
		request.SetAnswer(new ServiceAnswer<ReadOnlyDictionary<uint, CubeRarityData>>(OnRaritiesLoaded, ErrorDialogueService.ShowServiceError));
		request.Execute();
	}

	void OnRaritiesLoaded(ReadOnlyDictionary<uint, CubeRarityData> rarities)
	{
		_rarities = rarities;
		_onLoaded();
	}

	public CubePropertiesData GetCubeInfo(CubeTypeID cubeTypeId)
	{
		return new CubePropertiesData { rarity = _rarities[cubeTypeId.ID], cube = CubeTypes.GetCubeTypeData(cubeTypeId).cubeData };
	}

	public long GetCubeCost(CubeTypeID cubeTypeId)
	{
		return GetCubeInfo(cubeTypeId).rarity.maximumCost;
	}

	public long GetCubeValue(CubeTypeID cubeTypeId)
	{
		return GetCubeInfo(cubeTypeId).rarity.forgeCost;
	}

	public Loot.CubeRarity GetCubeRarity(CubeTypeID cubeTypeId)
	{
		return GetCubeInfo(cubeTypeId).rarity.rarity;
	}

	public int GetCubeLevel(CubeTypeID cubeTypeId)
	{
		return GetCubeInfo(cubeTypeId).cube.level;
	}

	public bool IsLoaded()
	{
		return _rarities != null;
	}

	public void AddLoadedListener(Action listener)
	{
		if (IsLoaded())
			listener();
		else
			_onLoaded += listener;
	}
}

// A cube type's entry in the catalogue: its rarity data and its cube data.
internal sealed class CubePropertiesData
{
	public CubeRarityData rarity;
	public PersistentCubeData cube;
}
