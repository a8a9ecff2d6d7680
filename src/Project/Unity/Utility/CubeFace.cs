/// <summary>
/// Six cube faces plus Other, with values 0 to 6 in order.
/// </summary>
internal enum CubeFace
{
	Up,
	Down,
	Front,
	Back,
	Right,
	Left,
	Other
}
