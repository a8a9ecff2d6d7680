/// <summary>
/// Shortcut modes; under AnyKeyClear, GuiScreenController hides the shown state on any key.
/// </summary>
internal enum ShortCutMode
{
	OnlyEsc,
	AnyKeyClear,
	NoKeyboardInputAllowed,
	Tutorial_CubeSelector,
	BackTop,
	BuildMode,
	Exit,
	AllShortCuts,
	AllExceptEsc
}
