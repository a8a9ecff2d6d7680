internal enum WeatherType
{
}
