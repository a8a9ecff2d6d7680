/*
 * A clan's name, description, type (open or closed) and size, all set once by the constructor.
 * Open is zero, so it is ClanType's default.
 */
namespace SocialServiceLayer
{
	internal enum ClanType
	{
		Open,
		Closed
	}

	internal sealed class ClanInfo
	{
		public readonly string ClanName;
		public readonly string ClanDescription;
		public readonly ClanType ClanType;
		public readonly int ClanSize;

		public ClanInfo(string clanName, string clanDescription, ClanType clanType, int clanSize)
		{
			ClanName = clanName;
			ClanDescription = clanDescription;
			ClanType = clanType;
			ClanSize = clanSize;
		}
	}
}
