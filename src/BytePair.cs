/// <summary>
/// Holds two byte arrays as a key and a value; both start null.
/// </summary>
internal sealed class BytePair
{
	public byte[] Key;

	public byte[] Value;

	public BytePair()
	{
	}
}
