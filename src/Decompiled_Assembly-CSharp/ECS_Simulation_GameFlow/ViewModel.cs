using Svelto.IoC;

// The GUI's screen navigation: the screen shown, and the keyboard shortcuts in force.
internal sealed class ViewModel
{
	internal GuiScreens? currentScreen;

	[Inject] internal ShortCutManager ShortCuts { private get; set; }

	public void SetShortCutMode(ShortCutMode mode)
	{
		ShortCuts.SetShortCutMode(mode);
	}

	public void __n44658d6e23f3842ea903bd49(GuiScreens screen)
	{
		currentScreen = screen;
	}
}
