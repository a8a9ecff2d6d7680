// The keyboard shortcut modes of the GUI: the mode in force and the one it replaced.
internal interface ShortCutManager
{
	void SetShortCutMode(ShortCutMode mode);

	void RestoreShortCutMode();

	// Whether a tutorial shortcut mode is in force.
	bool __nbb411571bcf9d487e58e9be6();
}
