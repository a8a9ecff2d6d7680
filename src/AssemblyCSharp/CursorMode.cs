internal enum CursorMode
{
	Default,
	Unlocked
}
