using System;

// A network payload naming a cube: its id and its grid position.
internal sealed class CommandPayload : SerializableData
{
	public int oby;
	public Byte3 obz;

	public override byte[] Serialize()
	{
		byte[] data = new byte[7];
		BitConverter.GetBytes(oby).CopyTo(data, 0);
		data[4] = obz.x;
		data[5] = obz.y;
		data[6] = obz.z;
		return data;
	}

	public override void Deserialize(byte[] data)
	{
		oby = BitConverter.ToInt32(data, 0);
		obz = new Byte3(data[4], data[5], data[6]);
	}
}
