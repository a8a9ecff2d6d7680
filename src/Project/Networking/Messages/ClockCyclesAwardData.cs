/*
 * Packs an award into bytes: a 4-byte playerId, a 4-byte float and one byte for the build mode.
 * Deserialize must read them back in the same order.
 */
using System.IO;

// The award-clock-cycles request sent to the game server: the player, the cycles and the build mode that earned them.
internal sealed class ClockCyclesAwardData : SerializableData
{
	public int playerId;
	public float clockCycles;
	public BuildModeType buildModeType;

	/// <summary>
	/// This constructor leaves buildModeType at its default value until SetValues sets it.
	/// </summary>
	public ClockCyclesAwardData(int playerId, float clockCycles)
	{
		this.playerId = playerId;
		this.clockCycles = clockCycles;
	}

	public void SetValues(int playerId, float clockCycles, BuildModeType buildModeType)
	{
		this.playerId = playerId;
		this.clockCycles = clockCycles;
		this.buildModeType = buildModeType;
	}

	public override byte[] Serialize()
	{
		using (MemoryStream stream = new MemoryStream())
		using (BinaryWriter writer = new BinaryWriter(stream))
		{
			writer.Write(playerId);
			writer.Write(clockCycles);
			// Only the low 8 bits of the mode's value are written.
			writer.Write((byte)buildModeType);
			return stream.ToArray();
		}
	}

	public override void Deserialize(byte[] data)
	{
		using (BinaryReader reader = new BinaryReader(new MemoryStream(data)))
		{
			playerId = reader.ReadInt32();
			clockCycles = reader.ReadSingle();
			buildModeType = (BuildModeType)reader.ReadByte();
		}
	}
}
