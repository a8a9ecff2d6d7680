using System.Collections.Generic;
using Loot;

// A crate the player owns: its id, category and source, what its source tells of it, and the cubes it holds: the unique
// cubes, then the premium ones (whose stats show to a premium player, or to anyone once the crate's premium is unlocked).
internal sealed class CrateData
{
	public string _uniqueID;
	public CrateCategory _crateCategory;
	public CrateSource _source;
	public string[] _specificCrateInfo;
	public bool _premiumUnlocked;
	/// <summary>
	/// Both lists are readonly, so they are filled in place and never replaced.
	/// </summary>
	public readonly List<InventoryCube> _uniqueInventoryCubes = new List<InventoryCube>();
	public readonly List<InventoryCube> _premiumInventoryCubes = new List<InventoryCube>();

	public int Kind
	{
		get { return (int)_crateCategory; }
	}

	public CrateSource Source
	{
		get { return _source; }
	}

	public bool IsPremiumUnlocked()
	{
		return _premiumUnlocked;
	}

	/// <summary>
	/// Indices cover the unique cubes first, then the premium ones. With 3 unique cubes, index 3 is
	/// premium cube 0. A negative index, or one at or past both counts combined, throws.
	/// </summary>
	public void GetCubeInfo(int cubeIndex, ref CubeInfo info)
	{
		info.IsPremium = cubeIndex >= _uniqueInventoryCubes.Count;
		InventoryCube cube = info.IsPremium ? _premiumInventoryCubes[cubeIndex - _uniqueInventoryCubes.Count] : _uniqueInventoryCubes[cubeIndex];
		info.DefinitionID = cube.GetDefinitionID();
		info.Quantity = cube.GetQuantity();
		info.Rarity = cube.GetRarity();
	}

	public struct CubeInfo
	{
		public uint DefinitionID;
		public uint Quantity;
		public CubeRarity Rarity;
		public bool IsPremium;
	}

	/// <summary>
	/// A cube's id, quantity and rarity are fixed when it is built.
	/// </summary>
	public sealed class InventoryCube
	{
		private readonly uint _definitionId;
		private readonly uint _quantity;
		private readonly CubeRarity _rarity;

		public InventoryCube(uint definitionId, uint quantity, CubeRarity rarity)
		{
			_definitionId = definitionId;
			_quantity = quantity;
			_rarity = rarity;
		}

		public uint GetDefinitionID()
		{
			return _definitionId;
		}

		public uint GetQuantity()
		{
			return _quantity;
		}

		public CubeRarity GetRarity()
		{
			return _rarity;
		}
	}
}
