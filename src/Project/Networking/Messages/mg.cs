using System;

// The ready-effect event payload: the player whose ready effect is activated.
internal sealed class mg : SerializableData
{
	public int hsw;

	public override byte[] Serialize()
	{
		return BitConverter.GetBytes(hsw);
	}

	public override void Deserialize(byte[] data)
	{
		hsw = BitConverter.ToInt32(data, 0);
	}
}
