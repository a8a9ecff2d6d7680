/// <summary>
/// Game modes, numbered from zero in declaration order, so TestMode is 0.
/// </summary>
internal enum GameModeType
{
	TestMode,
	PraticeMode
}
