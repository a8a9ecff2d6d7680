internal enum ScreenResult
{
}
