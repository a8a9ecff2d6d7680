/// <summary>
/// An immutable wrapper around one int, the answer an IIntValueRequest gives.
/// </summary>
internal sealed class IntValueResponse
{
	public readonly int Value;

	public IntValueResponse(int value)
	{
		Value = value;
	}
}
