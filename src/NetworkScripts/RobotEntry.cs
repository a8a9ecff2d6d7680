/*
 * Holds a shop robot's server-given data, fixed at construction, beside a view and per-player
 * values that the shop sets afterwards through setters; RobotEntry keeps a reference to its
 * RobotData rather than a copy.
 */
using System.Collections.Generic;
using Loot;
using UnityEngine;

// A robot of the community shop: what the server says of it, and what the shop works out for this player.
internal sealed class RobotEntry
{
	readonly RobotData data;
	readonly RobotEntryView view = new RobotEntryView();
	bool isOwnRobot;
	float costFactor;
	uint sunkCost;
	/// <summary>
	/// The caller's dictionary is kept by reference, so its later changes show here.
	/// </summary>
	Dictionary<CubeTypeID, CubeRewardEntry> ownedCubes;

	public RobotEntry(RobotData data)
	{
		this.data = data;
	}

	public RobotData GetData() { return data; }
	public RobotEntryView GetView() { return view; }
	public void SetIsOwnRobot(bool value) { isOwnRobot = value; }
	public void SetCostFactor(float value) { costFactor = value; }
	public void SetSunkCost(uint value) { sunkCost = value; }
	public uint GetSunkCost() { return sunkCost; }
	public void SetOwnedCubes(Dictionary<CubeTypeID, CubeRewardEntry> cubes) { ownedCubes = cubes; }
}

internal sealed class RobotEntryView
{
	/// <summary>
	/// Null until DisplayTexture stores a texture.
	/// </summary>
	public Texture2D Thumbnail;

	public void DisplayTexture(Texture2D texture)
	{
		Thumbnail = texture;
	}
}

internal sealed class RobotData
{
	readonly int blueprintId;
	readonly string name;
	readonly string ownerName;
	readonly uint fullPrice;
	/// <summary>
	/// GetCubeData hands back this same array, so a change made through one caller is seen by all.
	/// </summary>
	readonly byte[] cubeData;

	public RobotData(int blueprintId, string name, string ownerName, uint fullPrice, byte[] cubeData)
	{
		this.blueprintId = blueprintId;
		this.name = name;
		this.ownerName = ownerName;
		this.fullPrice = fullPrice;
		this.cubeData = cubeData;
	}

	public int GetBlueprintId() { return blueprintId; }
	public string GetName() { return name; }
	public string GetOwnerName() { return ownerName; }
	public uint GetFullPrice() { return fullPrice; }
	public byte[] GetCubeData() { return cubeData; }
}

internal sealed class CubeRewardEntry
{
	/// <summary>
	/// All three are readonly, set once by the constructor.
	/// </summary>
	public readonly uint Count;
	public readonly CubeRarity Rarity;
	public readonly string Name;

	public CubeRewardEntry(uint count, CubeRarity rarity, string name)
	{
		Count = count;
		Rarity = rarity;
		Name = name;
	}
}
