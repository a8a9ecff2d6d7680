/// <summary>
/// Plain data with two public fields, a target id and a start time.
/// </summary>
internal sealed class BurnCommandData
{
	public int targetId;
	public float startTime;
}
