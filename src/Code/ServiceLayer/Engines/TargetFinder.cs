internal sealed class TargetFinder
{
}
