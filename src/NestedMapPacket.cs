/*
 * Binary packet holding a map from int keys to uint-to-uint maps. Serialize and Deserialize share
 * one layout: a one-byte outer count, then per entry a one-byte key, an Int32 pair count and the
 * pairs as UInt32 values.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal class NestedMapPacket : SerializableData
{
	private Dictionary<int, Dictionary<uint, uint>> entries;

	public NestedMapPacket(Dictionary<int, Dictionary<uint, uint>> entries)
	{
		SetEntries(entries);
	}

	public NestedMapPacket(byte[] data) : base(data)
	{
	}

	public Dictionary<int, Dictionary<uint, uint>> GetEntries()
	{
		return entries;
	}

	protected void SetEntries(Dictionary<int, Dictionary<uint, uint>> value)
	{
		entries = value;
	}

	public override byte[] Serialize()
	{
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				// Convert.ToByte throws OverflowException for more than 255 entries or a key
				// outside 0 to 255. Example: {3: {10: 20}} becomes 01, 03, 01 00 00 00, 0A 00 00
				// 00, 14 00 00 00 in little-endian, 14 bytes.
				binaryWriter.Write(Convert.ToByte(GetEntries().Count));
				foreach (KeyValuePair<int, Dictionary<uint, uint>> entry in GetEntries())
				{
					binaryWriter.Write(Convert.ToByte(entry.Key));
					binaryWriter.Write(entry.Value.Keys.Count);
					foreach (KeyValuePair<uint, uint> pair in entry.Value)
					{
						binaryWriter.Write(pair.Key);
						binaryWriter.Write(pair.Value);
					}
				}
				return memoryStream.ToArray();
			}
		}
	}

	public override void Deserialize(byte[] data)
	{
		// Deserialize starts from an empty map, so earlier entries are dropped. A repeated key
		// throws ArgumentException, and data that ends early throws EndOfStreamException.
		SetEntries(new Dictionary<int, Dictionary<uint, uint>>());
		using (MemoryStream memoryStream = new MemoryStream(data))
		{
			using (BinaryReader binaryReader = new BinaryReader(memoryStream))
			{
				int entryCount = Convert.ToInt32(binaryReader.ReadByte());
				for (int i = 0; i < entryCount; i++)
				{
					int key = Convert.ToInt32(binaryReader.ReadByte());
					Dictionary<uint, uint> dictionary = new Dictionary<uint, uint>();
					GetEntries().Add(key, dictionary);
					int pairCount = binaryReader.ReadInt32();
					for (int j = 0; j < pairCount; j++)
					{
						uint pairKey = binaryReader.ReadUInt32();
						uint pairValue = binaryReader.ReadUInt32();
						dictionary.Add(pairKey, pairValue);
					}
				}
			}
		}
	}
}
