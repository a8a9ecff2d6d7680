// The keyboard shortcut modes of the GUI (the mode in force and the one it replaced), and going back through its screens.
internal interface ShortCutManager
{
	void SetShortCutMode(ShortCutMode mode);

	void RestoreShortCutMode();

	// The mode in force.
	ShortCutMode __n56830baa46ae316b85f2e8c2();

	// Whether a tutorial shortcut mode is in force.
	bool __nbb411571bcf9d487e58e9be6();

	// Shows the garage, the start screen.
	void ShowStartScreen();

	// Closes the screen shown, going back to the one before it when goBack.
	void __nfcc1b1e3469c5df01668b45f(bool goBack);
}
