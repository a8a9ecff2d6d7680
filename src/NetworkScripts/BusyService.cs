// The "please wait" overlay: shown with a message while the player waits on the server.
internal class BusyService
{
	public bool IsShown;
	public string Message;

	public void Show(string message)
	{
		IsShown = true;
		Message = message;
	}

	public void Hide()
	{
		// Message is kept, so ShowBusyOverlay afterwards leaves the last message set.
		IsShown = false;
	}

	// The overlay without a new message.
	public void ShowBusyOverlay()
	{
		IsShown = true;
	}
}
