using Svelto.IoC;

// The GUI's screen navigation: shows a screen through the screen controller, and sets the keyboard shortcuts in force.
internal sealed class ViewModel
{
	[Inject] internal ShortCutManager ShortCuts { private get; set; }

	[Inject] internal IGuiScreenController Screens { private get; set; }

	public void SetShortCutMode(ShortCutMode mode)
	{
		ShortCuts.SetShortCutMode(mode);
	}

	public void __n44658d6e23f3842ea903bd49(GuiScreens screen)
	{
		Screens.ShowScreen(screen);
	}
}
