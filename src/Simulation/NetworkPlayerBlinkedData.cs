/*
 * Whether a player blinked, keyed by player id. SetValues refills an existing value in place, but
 * on a copy of the struct it leaves the original unchanged.
 */
namespace Simulation
{
	internal struct NetworkPlayerBlinkedData
	{
		public bool blinked;
		public int playerId;

		public NetworkPlayerBlinkedData(bool blinked, int playerId)
		{
			this.blinked = blinked;
			this.playerId = playerId;
		}

		public void SetValues(bool blinked, int playerId)
		{
			this.blinked = blinked;
			this.playerId = playerId;
		}
	}
}
