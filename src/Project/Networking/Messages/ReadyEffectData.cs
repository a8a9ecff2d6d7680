using System;

// The ready-effect event payload: the player whose ready effect is activated.
internal sealed class ReadyEffectData : SerializableData
{
	public int playerId;

	public override byte[] Serialize()
	{
		// Four bytes in the machine's byte order, matched by Deserialize.
		return BitConverter.GetBytes(playerId);
	}

	public override void Deserialize(byte[] data)
	{
		playerId = BitConverter.ToInt32(data, 0);
	}
}
