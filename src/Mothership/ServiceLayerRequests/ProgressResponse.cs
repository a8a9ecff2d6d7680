/// <summary>
/// A mutable float progress value, the answer an IPreloadRequest gives.
/// </summary>
internal sealed class ProgressResponse
{
	public float Value;
}
