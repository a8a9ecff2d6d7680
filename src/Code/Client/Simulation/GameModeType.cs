internal enum GameModeType
{
}
