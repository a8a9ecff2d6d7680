internal sealed class OwnerInfo
{
}
