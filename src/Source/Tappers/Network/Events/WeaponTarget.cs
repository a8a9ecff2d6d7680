using System;

// A player the client names to the game server (255: the room itself); it travels as the player id.
internal sealed class WeaponTarget : SerializableData
{
	public int scz;

	public WeaponTarget(int playerId)
	{
		scz = playerId;
	}

	public override byte[] Serialize()
	{
		return BitConverter.GetBytes(scz);
	}
}
