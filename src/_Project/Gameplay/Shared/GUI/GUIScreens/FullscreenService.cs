// Whether a GUI screen has taken the whole screen over the garage.
internal sealed class FullscreenService
{
	private bool _fullscreen;

	public void aisk(bool fullscreen)
	{
		_fullscreen = fullscreen;
	}

	public bool aisl()
	{
		return _fullscreen;
	}
}
