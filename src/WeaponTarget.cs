using System;

// A network payload naming a target player.
internal sealed class WeaponTarget : SerializableData
{
	public int scz;

	public WeaponTarget(int targetId)
	{
		scz = targetId;
	}

	public override byte[] Serialize()
	{
		return BitConverter.GetBytes(scz);
	}

	public override void Deserialize(byte[] data)
	{
		scz = BitConverter.ToInt32(data, 0);
	}
}
