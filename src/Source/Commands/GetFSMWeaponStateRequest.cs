/*
 * A CompletableTask that sends operation 187 and reads parameter 1 as a string; a non-string value
 * there makes the cast throw.
 */
using ExitGames.Client.Photon;

// The weapons' FSM state (operation 187, parameter 1).
internal sealed class GetFSMWeaponStateRequest : CompletableTask<WeaponStateData>
{
	public GetFSMWeaponStateRequest() : base("strRobocloudError", "strUnableLoadGameData", 0)
	{
	}

	protected override byte GetOperationCode()
	{
		return 187;
	}

	protected override WeaponStateData ParseResponse(OperationResponse response)
	{
		return new WeaponStateData { state = (string)response.Parameters[1] };
	}
}
