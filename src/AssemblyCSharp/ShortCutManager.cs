// The keyboard shortcut modes of the GUI (the mode in force and the one it replaced).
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
}
