/// <summary>
/// Image formats; Jpg is the only member and has the value zero.
/// </summary>
internal enum ImageFormat
{
	Jpg
}
