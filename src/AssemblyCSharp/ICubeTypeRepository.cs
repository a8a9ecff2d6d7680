/*
 * Contract for a repository of cube types, loaded from a map keyed by uint. The loaded types are
 * then queried for data, item descriptors, build visibility, unlock state, counts, health and
 * category. Lookups take either a CubeTypeID or a raw uint id, and some methods convert between
 * the two forms.
 */
using System.Collections.Generic;

internal interface ICubeTypeRepository
{
    List<CubeTypeID> GetAllCubeTypeIds();
	
	/// <summary>
	/// Takes cube types keyed by uint id, the same key type that the ById lookups and IsCubeIdKnown
	/// accept.
	/// </summary>
	void LoadCubeTypes(Dictionary<uint, CubeTypeData> cubeTypes);
    
    CubeTypeData GetCubeTypeData(CubeTypeID cubeTypeId);
    
    /// <summary>
    /// Maps a cube GameObject back to its CubeTypeID.
    /// </summary>
    CubeTypeID GetCubeTypeId(UnityEngine.GameObject cube);
    
    bool IsCubeTypeValid(CubeTypeID cubeTypeId);
	
	ItemDescriptor GetItemDescriptorByIndex(int index);
	
	bool IsCubeTypeUnlocked(CubeTypeID cubeTypeId);

	BuildVisibility GetBuildVisibility(CubeTypeID cubeTypeId);

    int GetCubeCountById(uint id);

    int GetCubeHealthById(uint id);

    int GetCubeCategoryById(uint id);

    /// <summary>
    /// Returns the uint form for a CubeTypeID, bridging the typed lookups and the uint-keyed ones.
    /// </summary>
    uint GetCubeTypeIndex(CubeTypeID cubeTypeId);

    ItemDescriptor GetItemDescriptor(CubeTypeID cubeTypeId);

    bool IsCubeIdKnown(uint id);

    uint GetCubeTypeSortKey(CubeTypeID cubeTypeId);
}
