using System;
using ExitGames.Client.Photon;

// A cube type as the server defines it (CubeDataRequest): its stats and flags and, for an item cube, the item it is.
internal sealed class CubeDefinition
{
	private readonly Hashtable _data;

	public CubeDefinition(Hashtable data)
	{
		_data = data;
	}

	private T Read<T>(string key)
	{
		return _data.ContainsKey(key) ? (T)Convert.ChangeType(_data[key], typeof(T)) : default(T);
	}

	public uint GetCloneOf() { return Read<uint>("cloneOf"); }

	public BuildVisibility GetBuildModeVisibility() { return (BuildVisibility)Read<int>("buildVisibility"); }

	public bool GetGreyOutInTutorial() { return Read<bool>("greyOutInTutorial"); }

	public string GetNameStringKey() { return Read<string>("nameStrKey"); }

	public bool IsIndestructible() { return Read<bool>("indestructible"); }

	public bool IsAlwaysUnlocked() { return Read<bool>("alwaysUnlocked"); }

	public bool IsLeagueCube() { return Read<bool>("leagueBadge"); }

	public uint GetUnlockCube() { return Read<uint>("unlockCube"); }

	// One bit per leg type: track, wheel, gripper, arcade, jumper, legs.
	public uint GetSupportedLegs() { return Read<uint>("supportedLegs"); }

	public int GetHealth() { return Read<int>("health"); }

	public int GetShields() { return Read<int>("shields"); }

	public uint GetCpuRating() { return Read<uint>("cpuRating"); }

	public bool IsProtoniumCube() { return Read<bool>("protonium"); }

	public bool IsArmour() { return Read<bool>("armour"); }

	public int GetLevel() { return Read<int>("level"); }

	public string[] GetAdditionalDisplayStats() { return _data["displayStats"] as string[]; }

	public ItemDescriptor GetItemData()
	{
		return _data.ContainsKey("itemCategory") ? new ItemDescriptorImpl((ItemCategory)Read<int>("itemCategory"), (ItemSize)Read<int>("itemSize")) : null;
	}
}
