/*
 * A CompletableTask that sends operation 188. ParseResponse casts parameter 1 to int[] and copies
 * it into a new list.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;

// The gravity-stasis times of each level (operation 188, parameter 1).
internal sealed class GetGravityStasisInfoRequest : CompletableTask<List<int>>
{
	public GetGravityStasisInfoRequest() : base("strRobocloudError", "strUnableLoadGameData", 0)
	{
	}

	protected override byte GetOperationCode()
	{
		return 188;
	}

	protected override List<int> ParseResponse(OperationResponse response)
	{
		return new List<int>((int[])response.Parameters[1]);
	}
}
