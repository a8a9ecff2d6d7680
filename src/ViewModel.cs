using Svelto.IoC;

// The GUI's screen navigation: shows a screen through the screen controller, and sets the keyboard shortcuts in force.
internal sealed class ViewModel
{
	[Inject] internal ShortCutManager ShortCuts { private get; set; }

	[Inject] internal IGuiScreenController Screens { private get; set; }

	public void SetShortCutMode(ShortCutMode mode)
	{
		// Both calls only forward, so the injected services must be set before either is used.
		ShortCuts.SetShortCutMode(mode);
	}

	public void ShowScreen(GuiScreens screen)
	{
		Screens.ShowScreen(screen);
	}
}
