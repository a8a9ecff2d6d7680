/*
 * Serializable spin message wrapping a SpinParameters value: creature id, event id, lerp time and
 * lerp duration. Serialize writes these as two int32 and two float32, 16 little-endian bytes in
 * that order. Deserialize reads them back in the same order into a new SpinParameters, so the two
 * methods must change together.
 */
using System.IO;


sealed class WeaponSpinCommand : SerializableData
{
    public WeaponSpinCommand(int creatureId, int eventId, float lerpTime, float lerpDuration)
    {
        Parameters = new SpinParameters(creatureId, eventId, lerpTime, lerpDuration);
    }

    public WeaponSpinCommand(SpinParameters data)
    {
        Parameters = data;
    }

    public WeaponSpinCommand(byte[] bytes) : base(bytes)
    {
    }

    public SpinParameters Parameters;

    public override byte[] Serialize()
    {
        using (var stream = new MemoryStream())
        {
            using (var writer = new BinaryWriter(stream))
            {
                writer.Write(Parameters.CreatureId);
                writer.Write(Parameters.EventId);
                writer.Write(Parameters.LerpTime);
                writer.Write(Parameters.LerpDuration);

                return stream.ToArray();
            }
        }
    }

    /// <summary>
    /// Input shorter than 16 bytes makes the reader throw EndOfStreamException. Extra bytes are
    /// ignored.
    /// </summary>
    public override void Deserialize(byte[] data)
    {
        using (var stream = new MemoryStream(data))
        {
            using (var reader = new BinaryReader(stream))
            {
                int creatureId = reader.ReadInt32();
                int eventId = reader.ReadInt32();
                float lerpTime = reader.ReadSingle();
                float lerpDuration = reader.ReadSingle();

                Parameters = new SpinParameters(creatureId, eventId, lerpTime, lerpDuration);
            }
        }
    }

};
