/*
 * A cached dictionary of integer pairs and a settable total health.
 */
using System.Collections.Generic;

namespace Simulation.SinglePlayer
{
	internal interface IAssistBonusComponent
	{
		Dictionary<int, int> cachedData { get; }

		int myTotalHealth { get; set; }
	}
}
