// Whether a GUI screen has taken the whole screen over the garage.
internal sealed class FullscreenService
{
	/// <summary>
	/// False until a screen sets it; the last call wins.
	/// </summary>
	private bool _fullscreen;

	public void SetFullscreen(bool fullscreen)
	{
		_fullscreen = fullscreen;
	}

	public bool IsFullscreen()
	{
		return _fullscreen;
	}
}
