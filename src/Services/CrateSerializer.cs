using System.Collections.Generic;
using System.IO;
using Loot;

namespace Services
{
	// The server's crate list: a count, then per crate its id, kind and source.
	internal static class CrateSerializer
	{
		public static List<CrateData> Deserialize(byte[] data)
		{
			List<CrateData> crates = new List<CrateData>();
			using (BinaryReader reader = new BinaryReader(new MemoryStream(data)))
			{
				int count = reader.ReadInt32();
				for (int i = 0; i < count; i++)
					crates.Add(new CrateData(reader.ReadString(), reader.ReadInt32(), (CrateSource)reader.ReadByte()));
			}
			return crates;
		}
	}
}
