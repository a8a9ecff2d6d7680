/*
 * Stores a build operation as a mode, a multiplier and a uint-to-uint map, and converts it to and
 * from bytes. The layout is one byte for the mode, a four-byte float multiplier, a four-byte entry
 * count, then that many pairs of four-byte key and value.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class SerializableOperation : SerializableData
{
	public SerializableOperation(Dictionary<uint, uint> entries, BuildModeType mode, float multiplier)
	{
		this.SetMode(mode);
		this.SetEntries(entries);
		this.SetMultiplier(multiplier);
	}

	public SerializableOperation(byte[] data) : base(data)
	{
	}

	public Dictionary<uint, uint> GetEntries()
	{
		return this._entries;
	}

	private void SetEntries(Dictionary<uint, uint> entries)
	{
		this._entries = entries;
	}

	public BuildModeType GetMode()
	{
		return this._mode;
	}

	private void SetMode(BuildModeType mode)
	{
		this._mode = mode;
	}

	public float GetMultiplier()
	{
		return this._multiplier;
	}

	private void SetMultiplier(float multiplier)
	{
		this._multiplier = multiplier;
	}

	public override byte[] Serialize()
	{
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
			{
				// Convert.ToByte throws OverflowException for values outside 0 to 255, so the mode
				// must fit in one byte.
				binaryWriter.Write(Convert.ToByte((int)this.GetMode()));
				binaryWriter.Write(this.GetMultiplier());
				// The count precedes the pairs so Deserialize knows how many to read. For example,
				// two entries give 1 + 4 + 4 + 2 × 8 = 25 bytes.
				binaryWriter.Write(this.GetEntries().Count);
				foreach (KeyValuePair<uint, uint> entry in this.GetEntries())
				{
					binaryWriter.Write(entry.Key);
					binaryWriter.Write(entry.Value);
				}
				return memoryStream.ToArray();
			}
		}
	}

	public override void Deserialize(byte[] data)
	{
		// Any previous map is replaced. A duplicate key in the data makes Add throw.
		this.SetEntries(new Dictionary<uint, uint>());
		using (MemoryStream memoryStream = new MemoryStream(data))
		{
			using (BinaryReader binaryReader = new BinaryReader(memoryStream))
			{
				this.SetMode((BuildModeType)Convert.ToInt32(binaryReader.ReadByte()));
				this.SetMultiplier(binaryReader.ReadSingle());
				// Data shorter than the count implies makes the reads throw EndOfStreamException.
				int count = binaryReader.ReadInt32();
				for (int i = 0; i < count; i++)
				{
					uint key = binaryReader.ReadUInt32();
					uint value = binaryReader.ReadUInt32();
					this.GetEntries().Add(key, value);
				}
			}
		}
	}

	private Dictionary<uint, uint> _entries;

	private BuildModeType _mode;

	private float _multiplier;
}
