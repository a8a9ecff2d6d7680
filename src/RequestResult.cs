/// <summary>
/// A request's byte payload and a flag that marks it new, both fixed at construction.
/// </summary>
internal sealed class RequestResult
{
	public readonly byte[] Data;
	public readonly bool IsNew;

	public RequestResult(byte[] data, bool isNew)
	{
		Data = data;
		IsNew = isNew;
	}
}
