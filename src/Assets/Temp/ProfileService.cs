internal sealed class ProfileService
{
}
