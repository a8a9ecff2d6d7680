// The chaingun barrels' current spin rate, shared with the HUD.
internal static class ChaingunSpin
{
	/// <summary>
	/// Static, so there is one rate for the whole game rather than one per machine.
	/// </summary>
	internal static float rate;
}
