/*
 * Builds a Photon operation request with code 41 that sends one member name under parameter key 1.
 * Any response is turned into the remaining entries of the shared FriendsList.Members map. Inject
 * must set the name before the request is created.
 */
using System.Collections.Generic;
using Svelto.ServiceLayer;

internal sealed class ProfileRequest:ParameterizedRequest<ClanMember[]>,IServiceRequest,IServiceRequest<string>,IAnswerOnComplete<ClanMember[]>,IMemberRequest
{
	string memberName;
	
	public ProfileRequest() : base (StringLookup.Get(-1237783953), StringLookup.Get(-1237784183), 0) {}
	
	public void Inject(string name)
	{
		memberName = name;                             
	}
	
	protected override byte GetOperationCode()
	{
		return 41;
	}
	
	protected override ExitGames.Client.Photon.OperationRequest  CreateOperationRequest()
	{
		var parameters = new Dictionary<byte, object>{{(byte)(1), memberName},};
		
		return new ExitGames.Client.Photon.OperationRequest
		{
			OperationCode = GetOperationCode(),
			Parameters = parameters,
		};
	}

	/// <summary>
	/// The response payload is not read. The named member is removed locally, and the remaining
	/// values are copied into an array.
	/// </summary>
	protected override ClanMember[] ParseResponse(ExitGames.Client.Photon.OperationResponse response)
	{
		if (FriendsList.Members.ContainsKey(memberName))
			FriendsList.Members.Remove(memberName);

		return CollectionUtils.ToArray<string, ClanMember>(FriendsList.Members.Values);
	}
}
