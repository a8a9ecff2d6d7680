namespace Services.Simulation
{
	internal sealed class TargetEntry
	{
	}
}
