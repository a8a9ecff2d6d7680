/// <summary>
/// A network packet carrying two integers, kind and amount. It is serialized into three bytes: kind
/// as a single byte, followed by amount as a little-endian signed 16-bit value. Deserialize reads
/// the fields back in that same order.
/// </summary>
internal sealed class PlayerStatePacket : SerializableData
{
    public int amount;

    public int kind;

    public PlayerStatePacket(byte[] rawData) : base(rawData)
    {
    }

    public PlayerStatePacket(int kind, int amount)
    {
        this.kind = kind;
        this.amount = amount;
    }

    public override byte[] Serialize()
    {
        System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
        try
        {
            System.IO.BinaryWriter binaryWriter = new System.IO.BinaryWriter(memoryStream);
            try
            {
                // The casts keep only the low bits. A kind of 300 is written as 44, and an amount
                // of 40000 is written as -25536.
                binaryWriter.Write((byte)this.kind);
                binaryWriter.Write((short)this.amount);
                // The array is taken while the stream is still open; the finally blocks dispose
                // the writer and stream afterwards.
                return memoryStream.ToArray();
            }
            finally
            {
                ((System.IDisposable)binaryWriter).Dispose();
            }
        }
        finally
        {
            ((System.IDisposable)memoryStream).Dispose();
        }
    }

    public override void Deserialize(byte[] rawData)
    {
        System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(rawData);
        try
        {
            System.IO.BinaryReader binaryReader = new System.IO.BinaryReader(memoryStream);
            try
            {
                // Kind comes back in the range 0 to 255 and amount in -32768 to 32767. Input
                // shorter than three bytes makes the reader throw EndOfStreamException.
                this.kind = (int)binaryReader.ReadByte();
                this.amount = (int)binaryReader.ReadInt16();
            }
            finally
            {
                ((System.IDisposable)binaryReader).Dispose();
            }
        }
        finally
        {
            ((System.IDisposable)memoryStream).Dispose();
        }
    }
}
