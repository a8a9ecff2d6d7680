/*
 * Keeps cube type data keyed by CubeTypeID. LoadCubeTypes builds the maps from a local table, then
 * patches the entries with server cube definitions from a CubeDataRequest, adding clone cube types
 * that exist only on the server. Lookups are by type id, short id, prefab name or item id.
 * LoadCubeTypes must run first. Most getters use the dictionary indexer, so an unknown id throws
 * KeyNotFoundException; GetCubeTypeData instead returns null.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Svelto.DataStructures;
using Svelto.IoC;
using Svelto.ServiceLayer;
using UnityEngine;

internal sealed class CubeTypeRepository : ICubeTypeRepository
{
	public CubeTypeRepository()
	{
		this._cubeTypesData = null;
		this._cubeTypesDataReady = false;
	}

	/// <summary>
	/// Returns the stored shields value for the id, not a count of cubes.
	/// </summary>
	int ICubeTypeRepository.GetCubeCountById(uint shortId)
	{
		return this._cubeTypesData[new CubeTypeID(shortId)].cubeData.shields;
	}

	int ICubeTypeRepository.GetCubeHealthById(uint shortId)
	{
		return this._cubeTypesData[new CubeTypeID(shortId)].cubeData.health;
	}

	[Inject]
	public IServiceRequestFactory RequestFactory
	{
		private get
		{
			return this._serviceRequestFactory;
		}
		set
		{
			this._serviceRequestFactory = value;
		}
	}

	public List<CubeTypeID> GetAllCubeTypeIds()
	{
		return this._fullCubeTypeIDs;
	}

	private void SetAllCubeTypeIds(List<CubeTypeID> cubeTypeIds)
	{
		this._fullCubeTypeIDs = cubeTypeIds;
	}

	/// <summary>
	/// Rebuilds both maps on every call. Ids are already unique dictionary keys, but two entries
	/// whose prefabs share a name make the second Add throw ArgumentException.
	/// </summary>
	public void LoadCubeTypes(Dictionary<uint, CubeTypeData> cubeTypesData)
	{
		this._cubeTypesData = new Dictionary<CubeTypeID, CubeTypeData>();
		this._prefabsNames = new Dictionary<string, CubeTypeID>();
		foreach (KeyValuePair<uint, CubeTypeData> keyValuePair in cubeTypesData)
		{
			CubeTypeID cubeTypeID = new CubeTypeID(keyValuePair.Key);
			this._cubeTypesData.Add(cubeTypeID, keyValuePair.Value);
			this._prefabsNames.Add(keyValuePair.Value.prefab.name, cubeTypeID);
		}
		// The id list is taken from the keys present once the request returns. Clone entries
		// appear in it only if the answer arrived before this line.
		this.ReceiveInfoFromService();
		this.SetAllCubeTypeIds(new List<CubeTypeID>(this._cubeTypesData.Keys));
	}

	private void ReceiveInfoFromService()
	{
		CubeDataRequest cubeDataRequest = this.RequestFactory.Create<CubeDataRequest>();
		// For an id the local table knows, records cloneOfCube and fills the data from the
		// definition. For an unknown id that names a clone source, the source's entry is copied
		// under the new id. Any other unknown id is only logged.
		Action<ReadOnlyDictionary<CubeTypeID, CubeDefinition>> onComplete = delegate(ReadOnlyDictionary<CubeTypeID, CubeDefinition> cubesInfo)
		{
			using (ReadOnlyDictionary<CubeTypeID, CubeDefinition>.DictionaryEnumerator enumerator = cubesInfo.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					KeyValuePair<CubeTypeID, CubeDefinition> cubeInfoData = enumerator.Current;
					if (this._cubeTypesData.ContainsKey(cubeInfoData.Key))
					{
						PersistentCubeData cubeInfo = this._cubeTypesData[cubeInfoData.Key].cubeData;
						CubeDefinition value = cubeInfoData.Value;
						cubeInfo.cloneOfCube = value.GetCloneOf();
						// A locally known cube that is itself a clone is only logged, and its
						// stats stay as loaded.
						if (cubeInfo.cloneOfCube == CubeTypeID.NULL)
						{
							this.PopulateCubeInfo(cubeInfo, value, cubeInfoData.Key);
							cubeInfo.InitConnections();
							cubeInfo.InitAttachablePoints();
						}
						else
						{
							Utility.Console.LogWarning("Cube is a clone of another cube, but the clone's shortId is lower than the original!");
						}
					}
					else
					{
						CubeDefinition value2 = cubeInfoData.Value;
						if (value2.GetCloneOf() != CubeTypeID.NULL)
						{
							CubeTypeData cubeTypeData = this._cubeTypesData[new CubeTypeID(value2.GetCloneOf())];
							CubeTypeData cubeTypeData2 = new CubeTypeData(cubeTypeData);
							this._cubeTypesData.Add(cubeInfoData.Key, cubeTypeData2);
							CubeDefinition cubeInfoData2 = cubesInfo[new CubeTypeID(value2.GetCloneOf())];
							// Fills the copy from the source's definition and id. Any item id is
							// therefore mapped to the source cube. The clone's own type,
							// visibility, tutorial flag and name key are written afterwards.
							this.PopulateCubeInfo(cubeTypeData2.cubeData, cubeInfoData2, new CubeTypeID(value2.GetCloneOf()));
							cubeTypeData2.cubeData.CloneFrom(cubeTypeData.cubeData);
							cubeTypeData2.cubeData.cubeType = cubeInfoData.Key;
							cubeTypeData2.cubeData.buildModeVisibility = value2.GetBuildModeVisibility();
							cubeTypeData2.cubeData.greyOutInTutorial = value2.GetGreyOutInTutorial();
							cubeTypeData2.nameStrKey = value2.GetNameStringKey();
							Utility.Console.Log("Cube " + cubeInfoData.Key.ID + " is clone of " + value2.GetCloneOf());
						}
						else
						{
							Utility.Console.LogWarning("Cubes map might be out of date, cube " + cubeInfoData.Key);
						}
					}
				}
			}
			// Set only after the whole answer is processed; the error path never sets it.
			this._cubeTypesDataReady = true;
		};
		Action<ServiceBehaviour> onError = delegate(ServiceBehaviour behaviour)
		{
			ErrorDialogueService.ShowServiceError(behaviour);
		};
		cubeDataRequest.SetAnswer(new ServiceAnswer<ReadOnlyDictionary<CubeTypeID, CubeDefinition>>(onComplete, onError));
		cubeDataRequest.Execute();
	}

	/// <summary>
	/// Copies server fields onto the persistent data. The supported-leg mask is read bit by bit:
	/// bit 0 is track, 1 wheel, 2 gripper, 3 arcade, 4 jumper and 5 legs. For example, a mask of 3
	/// (binary 11) enables only track and wheel.
	/// </summary>
	private void PopulateCubeInfo(PersistentCubeData cubeInfo, CubeDefinition cubeInfoData, CubeTypeID cubeId)
	{
		cubeInfo.isIndestructible = cubeInfoData.IsIndestructible();
		cubeInfo.alwaysUnlocked = cubeInfoData.IsAlwaysUnlocked();
		cubeInfo.isALeagueBadge = cubeInfoData.IsLeagueCube();
		cubeInfo.unlockingCube = (CubeTypeID)cubeInfoData.GetUnlockCube();
		cubeInfo.supportedLegTypes = new CubeFlags();
		cubeInfo.supportedLegTypes.supports_LEGTYPE_TRACK = ((cubeInfoData.GetSupportedLegs() & 1U) != 0U);
		cubeInfo.supportedLegTypes.supports_LEGTYPE_WHEEL = ((cubeInfoData.GetSupportedLegs() >> 1 & 1U) != 0U);
		cubeInfo.supportedLegTypes.supports_LEGTYPE_GRIPPER = ((cubeInfoData.GetSupportedLegs() >> 2 & 1U) != 0U);
		cubeInfo.supportedLegTypes.supports_LEGTYPE_ARCADE = ((cubeInfoData.GetSupportedLegs() >> 3 & 1U) != 0U);
		cubeInfo.supportedLegTypes.supports_LEGTYPE_JUMPER = ((cubeInfoData.GetSupportedLegs() >> 4 & 1U) != 0U);
		cubeInfo.supportedLegTypes.supports_LEGTYPE_LEGS = ((cubeInfoData.GetSupportedLegs() >> 5 & 1U) != 0U);
		// An empty or null name key keeps the existing description key.
		if (!string.IsNullOrEmpty(cubeInfoData.GetNameStringKey()))
		{
			cubeInfo.descriptionStrKey = cubeInfoData.GetNameStringKey();
		}
		cubeInfo.health = cubeInfoData.GetHealth();
		cubeInfo.shields = cubeInfoData.GetShields();
		cubeInfo.cpuRating = cubeInfoData.GetCpuRating();
		cubeInfo.buildModeVisibility = cubeInfoData.GetBuildModeVisibility();
		cubeInfo.greyOutInTutorial = cubeInfoData.GetGreyOutInTutorial();
		cubeInfo.protoniumCube = cubeInfoData.IsProtoniumCube();
		cubeInfo.isArmour = cubeInfoData.IsArmour();
		cubeInfo.level = cubeInfoData.GetLevel();
		cubeInfo.displayStats = cubeInfoData.GetAdditionalDisplayStats();
		cubeInfo.itemData = cubeInfoData.GetItemData();
		// The first cube seen with a given item id wins; later cubes with the same item id do not
		// replace it.
		if (cubeInfo.itemData != null && !this._cubeTypeIds.ContainsKey(EntityDescriptorFactory.GetItemId(cubeInfo.itemData)))
		{
			this._cubeTypeIds.Add(EntityDescriptorFactory.GetItemId(cubeInfo.itemData), cubeId);
		}
	}

	/// <summary>
	/// Scans the id list linearly, comparing raw IDs. Before LoadCubeTypes has run the list is
	/// null, so this throws.
	/// </summary>
	public bool IsCubeTypeValid(CubeTypeID id)
	{
		for (int i = 0; i < this.GetAllCubeTypeIds().Count; i++)
		{
			CubeTypeID cubeTypeID = this.GetAllCubeTypeIds()[i];
			if (cubeTypeID.ID == id.ID)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The only lookup that returns null for an unknown type instead of throwing.
	/// </summary>
	public CubeTypeData GetCubeTypeData(CubeTypeID type)
	{
		if (!this._cubeTypesData.ContainsKey(type))
		{
			return null;
		}
		return this._cubeTypesData[type];
	}

	public void Reset()
	{
	}

	public BuildVisibility GetBuildVisibility(CubeTypeID cubeType)
	{
		return this._cubeTypesData[cubeType].cubeData.buildModeVisibility;
	}

	public bool IsCubeTypeUnlocked(CubeTypeID cubeType)
	{
		return !this._cubeTypesData[cubeType].cubeData.greyOutInTutorial;
	}

	/// <summary>
	/// Uses the cloneOfCube value as the sort key.
	/// </summary>
	public uint GetCubeTypeSortKey(CubeTypeID cubeType)
	{
		return this._cubeTypesData[cubeType].cubeData.cloneOfCube;
	}

	public uint GetCpuRating(CubeTypeID cubeType)
	{
		return this._cubeTypesData[cubeType].cubeData.cpuRating;
	}

	public bool IsIndestructible(uint cubeShortId)
	{
		return this._cubeTypesData[(CubeTypeID)cubeShortId].cubeData.isIndestructible;
	}

	public ItemDescriptor GetItemDescriptor(CubeTypeID cubeType)
	{
		return this._cubeTypesData[cubeType].cubeData.itemData;
	}

	/// <summary>
	/// Tries an exact prefab name match first. Otherwise it parses the first run of digits in the
	/// name, so a prefab named "Cube_215(Clone)" yields id 215 whether or not 215 is loaded. No
	/// digits, or a number too large for uint, gives NULL.
	/// </summary>
	public CubeTypeID GetCubeTypeId(GameObject prefab)
	{
		CubeTypeID result;
		if (this._prefabsNames.TryGetValue(prefab.name, out result))
		{
			return result;
		}
		uint shortId = 0U;
		Match match = Regex.Match(prefab.name, "\\d{1,}");
		if (match.Success && uint.TryParse(match.Value, out shortId))
		{
			return new CubeTypeID(shortId);
		}
		return (CubeTypeID)CubeTypeID.NULL;
	}

	/// <summary>
	/// The item id must have been recorded by PopulateCubeInfo; an unknown id falls back to the
	/// default CubeTypeID.
	/// </summary>
	public ItemDescriptor GetItemDescriptorByIndex(int itemId)
	{
		CubeTypeID cubeTypeID;
		this._cubeTypeIds.TryGetValue(itemId, out cubeTypeID);
		return this.GetCubeTypeData(cubeTypeID).cubeData.itemData;
	}

	public int GetCubeCategoryById(uint shortId)
	{
		return (int)this._cubeTypesData[new CubeTypeID(shortId)].cubeData.category;
	}

	/// <summary>
	/// IndexOf gives -1 for an id not in the list, which the cast turns into 4294967295.
	/// </summary>
	public uint GetCubeTypeIndex(CubeTypeID cubeType)
	{
		return (uint)this._fullCubeTypeIDs.IndexOf(cubeType);
	}

	public bool IsCubeIdKnown(uint shortId)
	{
		return this._cubeTypesData.ContainsKey(new CubeTypeID(shortId));
	}

	private Dictionary<CubeTypeID, CubeTypeData> _cubeTypesData;

	/// <summary>
	/// Maps a prefab name to its cube type, for GetCubeTypeId.
	/// </summary>
	private Dictionary<string, CubeTypeID> _prefabsNames;

	private bool _cubeTypesDataReady;

	private IServiceRequestFactory _serviceRequestFactory;

	/// <summary>
	/// Snapshot of the cube type ids taken at load time; it drives IsCubeTypeValid and
	/// GetCubeTypeIndex.
	/// </summary>
	private List<CubeTypeID> _fullCubeTypeIDs;

	/// <summary>
	/// Maps an item id to the first cube type that carried it.
	/// </summary>
	private Dictionary<int, CubeTypeID> _cubeTypeIds = new Dictionary<int, CubeTypeID>();
}
