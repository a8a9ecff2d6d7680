/*
 * Stores a width and height and converts them to and from bytes, written as two consecutive 4-byte
 * floats.
 */
using System.IO;

internal sealed class SizeData : SerializableData
{
    public float width;
    public float height;

    public SizeData(float width, float height)
    {
        this.width = width;
        this.height = height;
    }

    public SizeData(SizeData other)
    {
        this.width = other.width;
        this.height = other.height;
    }

    public SizeData(byte[] data)
        : base(data) {}
    /// <summary>
    /// Width goes first, then height, giving 8 bytes; Deserialize reads in that same order, so the
    /// two must change together.
    /// </summary>
    public override byte[] Serialize()
    {
        using (MemoryStream output = new MemoryStream())
        {
            using (BinaryWriter binaryWriter = new BinaryWriter(output))
            {
                binaryWriter.Write(this.width);
                binaryWriter.Write(this.height);
                return output.ToArray();
            }
        }
    }

    /// <summary>
    /// Input shorter than 8 bytes makes ReadSingle throw EndOfStreamException; extra bytes are
    /// ignored.
    /// </summary>
    public override void Deserialize(byte[] data)
    {
        using (MemoryStream input = new MemoryStream(data))
        {
            using (BinaryReader binaryReader = new BinaryReader(input))
            {
                this.width = binaryReader.ReadSingle();
                this.height = binaryReader.ReadSingle();
            }
        }
    }
}
