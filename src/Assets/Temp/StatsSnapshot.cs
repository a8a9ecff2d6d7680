internal sealed class StatsSnapshot
{
	public int? hnl;
	public int? hnm;
	public int? hnn;
}
