// The cube selector's view: open with the exit it offers (to the pilot's fashion screen in the tutorial, the global exit
// otherwise), or closed.
internal sealed class ScreenNavigator
{
	/// <summary>
	/// Null means closed; any exit value means open.
	/// </summary>
	private ScreenType? _openWith;

	public void Open(ScreenType exit)
	{
		_openWith = exit;
	}

	public void Close()
	{
		_openWith = null;
	}

	public bool IsOpen()
	{
		return _openWith != null;
	}
}

internal enum ScreenType
{
	GlobalExit,
	PilotFashion
}
