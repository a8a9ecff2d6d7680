using System.Collections.Generic;
using System.IO;
using Loot;

namespace Services
{
	// The server's crate list: a count, then per crate its id, category and source, the strings its source tells of it,
	// whether its premium is unlocked, and its unique then premium cubes (each a count, then id, quantity and rarity).
	internal static class CrateSerializer
	{
		public static List<CrateData> Deserialize(byte[] data)
		{
			List<CrateData> crates = new List<CrateData>();
			using (BinaryReader reader = new BinaryReader(new MemoryStream(data)))
			{
				int count = reader.ReadInt32();
				for (int i = 0; i < count; i++)
				{
					CrateData crate = new CrateData { _uniqueID = reader.ReadString(), _crateCategory = (CrateCategory)reader.ReadInt32(), _source = (CrateSource)reader.ReadByte() };
					crate._specificCrateInfo = new string[reader.ReadInt32()];
					for (int j = 0; j < crate._specificCrateInfo.Length; j++)
						crate._specificCrateInfo[j] = reader.ReadString();
					crate._premiumUnlocked = reader.ReadBoolean();
					ReadCubes(reader, crate._uniqueInventoryCubes);
					ReadCubes(reader, crate._premiumInventoryCubes);
					crates.Add(crate);
				}
			}
			return crates;
		}

		private static void ReadCubes(BinaryReader reader, List<CrateData.InventoryCube> cubes)
		{
			for (int count = reader.ReadInt32(); count > 0; count--)
				cubes.Add(new CrateData.InventoryCube(reader.ReadUInt32(), reader.ReadUInt32(), (CubeRarity)reader.ReadByte()));
		}
	}
}
