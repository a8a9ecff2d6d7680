// An overclocker level: the clock cycles that reach it.
internal sealed class OverclockerLevelData
{
	public float clockCycles;
}
