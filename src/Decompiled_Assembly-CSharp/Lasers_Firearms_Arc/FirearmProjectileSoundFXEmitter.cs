internal sealed class EmptyHolder
{
}
