internal class SerializableData
{
	public SerializableData()
	{
	}

	public SerializableData(byte[] data)
	{
		this.Deserialize(data);
	}

	// The base payload carries no data: an event sent with it has an empty body.
	public virtual byte[] Serialize()
	{
		return new byte[0];
	}

	public virtual void Deserialize(byte[] data)
	{
	}
}
