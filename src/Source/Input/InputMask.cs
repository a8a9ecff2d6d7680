/// <summary>
/// Names the categories of user input a mask works on, with one nested enum for each category's
/// actions and the editing actions declared at top level, and the interface that enables or
/// disables an action by its category and index.
/// </summary>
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

internal interface IInputMask
{
	// Whether an action nobody enabled is refused.
	void SetRejectByDefault(bool rejectByDefault);

	void EnableAction(InputMask.UserInputCategory category, int actionIndex);

	void DisableAction(InputMask.UserInputCategory category, int actionIndex);
}
