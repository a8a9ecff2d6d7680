internal static class InputMask
{
	public enum UserInputCategory
	{
		EditingInputAxis,
		BuildModeInputAxis,
		GUIShortcutInputAxis,
		WorldSwitchingInputAxis,
		SimulationInputAxis
	}

	public enum BuildModeInputActions
	{
	}

	public enum GUIShortcutInputAxis
	{
	}

	public enum WorldSwitchingInputAxis
	{
	}

	public enum SimulationInputAction
	{
	}
}

internal enum EditingInputAxis
{
	QUIT
}

internal interface dau
{
	void Disable(InputMask.UserInputCategory category, int actionIndex);

	void Enable(InputMask.UserInputCategory category, int actionIndex);
}
