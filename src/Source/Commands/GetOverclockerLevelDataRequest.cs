/*
 * A CompletableTask that sends operation 185 and turns the float array in parameter 1 into a
 * read-only table keyed by level.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.DataStructures;

// The overclocker levels (operation 185): parameter 1 holds the clock cycles each level needs, from level 1 up.
internal sealed class GetOverclockerLevelDataRequest : CompletableTask<ReadOnlyDictionary<uint, OverclockerLevelData>>
{
	public GetOverclockerLevelDataRequest() : base("strRobocloudError", "strUnableLoadGameData", 0)
	{
	}

	protected override byte GetOperationCode()
	{
		return 185;
	}

	protected override ReadOnlyDictionary<uint, OverclockerLevelData> ParseResponse(OperationResponse response)
	{
		float[] cycles = (float[])response.Parameters[1];
		Dictionary<uint, OverclockerLevelData> levels = new Dictionary<uint, OverclockerLevelData>();
		// Array index i becomes level i + 1, so cycles {100, 250} give level 1 at 100 and level 2
		// at 250; an empty array gives an empty table.
		for (int i = 0; i < cycles.Length; i++)
			levels[(uint)i + 1] = new OverclockerLevelData { clockCycles = cycles[i] };
		return new ReadOnlyDictionary<uint, OverclockerLevelData>(levels);
	}
}
