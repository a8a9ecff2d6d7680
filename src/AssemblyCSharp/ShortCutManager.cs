// The keyboard shortcut modes of the GUI (the mode in force and the one it replaced).
internal interface ShortCutManager
{
	void SetShortCutMode(ShortCutMode mode);

	/// <summary>
	/// Goes back one mode only; in GuiScreenController a second restore changes nothing.
	/// </summary>
	void RestoreShortCutMode();

	// The mode in force.
	ShortCutMode GetShortCutMode();

	// Whether a tutorial shortcut mode is in force.
	bool IsTutorialShortCutMode();

	// Shows the garage, the start screen.
	void ShowStartScreen();
}
