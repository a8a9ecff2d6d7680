using System;

// The client's latency to the game server, in milliseconds.
internal sealed class ClientPingData : SerializableData
{
	public int latency;

	/// <summary>
	/// Four bytes in the machine's byte order; Deserialize needs at least four.
	/// </summary>
	public override byte[] Serialize()
	{
		return BitConverter.GetBytes(latency);
	}

	public override void Deserialize(byte[] data)
	{
		latency = BitConverter.ToInt32(data, 0);
	}
}
