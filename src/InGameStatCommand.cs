/*
 * Serializable message for one in-game stat update: a slot, a stat id, a value and a maximum.
 * Serialize writes a 10-byte record: the slot byte, the stat id byte, then value and maximum as
 * little-endian uint32. Deserialize reads the fields back in that same order, so the two methods
 * must change together.
 */
using System.IO;
using System;

sealed class InGameStatCommand : SerializableData
{
    public InGameStatCommand(int slot, InGameStatId statId, uint value, uint maximum)
    {
        Initialize(slot, statId, value, maximum);
    }

    public InGameStatCommand(byte[] bytes)
        : base(bytes)
    {
    }

    private int _slot;

    public int GetSlot()
    {
        return _slot;
    }

    private void SetSlot(int slot)
    {
        _slot = slot;
    }
    private InGameStatId _statId;

    public InGameStatId GetStatId()
    {
        return _statId;
    }

    private void SetStatId(InGameStatId statId)
    {
        _statId = statId;
    }
    private uint _value;

    public uint GetValue()
    {
        return _value;
    }

    private void SetValue(uint value)
    {
        _value = value;
    }
    private uint _maximum;

    public uint GetMaximum()
    {
        return _maximum;
    }

    private void SetMaximum(uint value)
    {
        _maximum = value;
    }
    /// <summary>
    /// Setting all four fields goes through here, from the constructor or from a caller refilling
    /// an instance.
    /// </summary>
    public void Initialize(int slot, InGameStatId statId, uint value, uint maximum)
    {
        SetSlot(slot);
        SetStatId(statId);
        SetValue(value);
        SetMaximum(maximum);
    }

    public override byte[] Serialize()
    {
        using (var stream = new MemoryStream())
        {
            using (var writer = new BinaryWriter(stream))
            {
                // Convert.ToByte throws OverflowException for a slot outside 0–255. For example,
                // slot 300 fails here rather than being truncated.
                writer.Write(Convert.ToByte(GetSlot()));
                // The stat id is also narrowed to one byte, so any id above 255 throws
                // OverflowException.
                writer.Write((Convert.ToByte((UInt32)GetStatId())));
                writer.Write(GetValue());
                writer.Write(GetMaximum());
                return stream.ToArray();
            }
        }
    }

    /// <summary>
    /// Data shorter than 10 bytes makes the reader throw EndOfStreamException. Extra trailing bytes
    /// are ignored.
    /// </summary>
    public override void Deserialize(byte[] data)
    {
        using (var stream = new MemoryStream(data))
        {
            using (var reader = new BinaryReader(stream))
            {
                SetSlot(Convert.ToInt32(reader.ReadByte()));
                SetStatId((InGameStatId)Convert.ToUInt32(reader.ReadByte()));
                SetValue(reader.ReadUInt32());
                SetMaximum(reader.ReadUInt32());
            }
        }
    }

};
