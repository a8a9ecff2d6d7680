/// <summary>
/// Returns the same six on every call; the class holds no state.
/// </summary>
internal static class ConnectionNodeSettings
{
	// A cube has six faces, so a node rarely links to more than six others.
	public static int GetInitialCapacity()
	{
		return 6;
	}
}
