using System;

// A player the client names to the game server (255: the room itself); it travels as the player id.
internal sealed class WeaponTarget : SerializableData
{
	public int playerId;

	public WeaponTarget(int playerId)
	{
		this.playerId = playerId;
	}

	public override byte[] Serialize()
	{
		// Four bytes in the machine's byte order. On little-endian, 255 becomes FF 00 00 00.
		return BitConverter.GetBytes(playerId);
	}
}
