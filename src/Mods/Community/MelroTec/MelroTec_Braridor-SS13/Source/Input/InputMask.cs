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
	// Whether an action nobody enabled is refused.
	void __n55a209181676e03740337cd3(bool rejectByDefault);

	void __n1f5c1dcd0fa559c928e1150b(InputMask.UserInputCategory category, int actionIndex);

	void __nc22e2c8eb80954c740cc6b44(InputMask.UserInputCategory category, int actionIndex);
}
