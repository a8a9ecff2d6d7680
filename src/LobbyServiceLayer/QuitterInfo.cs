/*
 * A read-only pair set once by the constructor: WasOutsideZone and BuildMedalId.
 */
namespace LobbyServiceLayer
{
	internal sealed class QuitterInfo
	{
		public readonly bool WasOutsideZone;
		public readonly int BuildMedalId;

		public QuitterInfo(bool wasOutsideZone, int buildMedalId)
		{
			WasOutsideZone = wasOutsideZone;
			BuildMedalId = buildMedalId;
		}
	}
}
