using System;

// A network payload naming a cube: its id and its grid position.
internal sealed class CommandPayload : SerializableData
{
	public int playerId;
	public Byte3 gridPosition;

	public override byte[] Serialize()
	{
		// Bytes 0 to 3 hold playerId in the machine's byte order (BitConverter), and bytes 4 to 6
		// hold x, y and z. Both ends must share that byte order.
		byte[] data = new byte[7];
		BitConverter.GetBytes(playerId).CopyTo(data, 0);
		data[4] = gridPosition.x;
		data[5] = gridPosition.y;
		data[6] = gridPosition.z;
		return data;
	}

	public override void Deserialize(byte[] data)
	{
		// The data must be at least 7 bytes long.
		playerId = BitConverter.ToInt32(data, 0);
		gridPosition = new Byte3(data[4], data[5], data[6]);
	}
}
