internal sealed class ClanMember
{
}
