// The chaingun barrels' current spin rate, shared with the HUD.
internal static class kwz
{
	internal static float vfr;
}
