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
				binaryWriter.Write(Convert.ToByte(GetEntries().Count));
				foreach (KeyValuePair<int, Dictionary<uint, uint>> current in GetEntries())
				{
					binaryWriter.Write(Convert.ToByte(current.Key));
					binaryWriter.Write(current.Value.Keys.Count);
					foreach (KeyValuePair<uint, uint> current2 in current.Value)
					{
						binaryWriter.Write(current2.Key);
						binaryWriter.Write(current2.Value);
					}
				}
				return memoryStream.ToArray();
			}
		}
	}

	public override void Deserialize(byte[] data)
	{
		SetEntries(new Dictionary<int, Dictionary<uint, uint>>());
		using (MemoryStream memoryStream = new MemoryStream(data))
		{
			using (BinaryReader binaryReader = new BinaryReader(memoryStream))
			{
				int num = Convert.ToInt32(binaryReader.ReadByte());
				for (int i = 0; i < num; i++)
				{
					int key = Convert.ToInt32(binaryReader.ReadByte());
					Dictionary<uint, uint> dictionary = new Dictionary<uint, uint>();
					GetEntries().Add(key, dictionary);
					int num2 = binaryReader.ReadInt32();
					for (int j = 0; j < num2; j++)
					{
						uint num3 = binaryReader.ReadUInt32();
						uint num4 = binaryReader.ReadUInt32();
						dictionary.Add(num3, num4);
					}
				}
			}
		}
	}
}
