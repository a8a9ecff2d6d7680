/// <summary>
/// Stat ids stored as uint; the one member is numbered 0.
/// </summary>
internal enum InGameStatId : uint
{
	DestroyedCubesInProtection
}
