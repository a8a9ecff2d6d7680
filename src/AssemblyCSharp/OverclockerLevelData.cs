internal sealed class OverclockerLevelData
{
}
