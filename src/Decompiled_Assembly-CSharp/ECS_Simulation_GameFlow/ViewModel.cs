// The GUI's screen navigation: the screen shown.
internal sealed class ViewModel
{
	internal GuiScreens? currentScreen;

	public void __n44658d6e23f3842ea903bd49(GuiScreens screen)
	{
		currentScreen = screen;
	}
}
