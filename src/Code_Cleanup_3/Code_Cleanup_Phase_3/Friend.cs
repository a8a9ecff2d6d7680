using System.Text;

// A friend of the player; it crosses the social server's wire as its name.
internal sealed class Friend
{
	public readonly string Name;

	public Friend(string name)
	{
		Name = name;
	}

	public static byte[] Serialize(object friend)
	{
		return Encoding.UTF8.GetBytes(((Friend)friend).Name);
	}

	public static object Deserialize(byte[] data)
	{
		return new Friend(Encoding.UTF8.GetString(data));
	}
}
