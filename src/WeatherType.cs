/// <summary>
/// An enumeration that declares no named values.
/// </summary>
internal enum WeatherType
{
}
