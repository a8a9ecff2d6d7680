/// <summary>
/// Holds three nullable ints, each null until something assigns it.
/// </summary>
internal sealed class StatsSnapshot
{
	public int? FirstValue;
	public int? SecondValue;
	public int? ThirdValue;
}
