internal sealed class EmptyRecord
{
}
