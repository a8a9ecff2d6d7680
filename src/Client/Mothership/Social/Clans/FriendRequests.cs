using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

internal interface FriendsListRequest : IServiceRequest, IAnswerOnComplete<FriendListResponse>
{
}

internal interface FriendsRequest : IServiceRequest, IAnswerOnComplete<FriendsFetchResult>
{
}

// A party invitation the player has received and not answered yet.
internal sealed class FriendsFetchResult
{
	public readonly string inviter;

	public FriendsFetchResult(string inviter)
	{
		this.inviter = inviter;
	}
}

// The friends, friend requests and party of the player; the answer becomes the current party, and the GUI is told of it.
internal sealed class LoadFriendListRequest : SocialRequest<string, FriendListResponse>, FriendsListRequest
{
	public LoadFriendListRequest() : base(164) { }

	protected override FriendListResponse ParseResponse(OperationResponse response)
	{
		return Parse(response.Parameters);
	}

	// Friends (parameter 2), friend requests (4), and the party's members (5) with their states (6).
	public static FriendListResponse Parse(Dictionary<byte, object> parameters)
	{
		// States are paired with names by index, so parameter 6 must hold at least as many entries
		// as parameter 5.
		string[] names = (string[])parameters[5];
		int[] states = (int[])parameters[6];
		PartyStatus[] party = new PartyStatus[names.Length];
		for (int i = 0; i < names.Length; i++)
			party[i] = new PartyStatus { displayName = names[i], state = (PartyStatus.PlatoonMemberState)states[i] };
		// Every parse of this reply replaces the stored party, including parses made outside this
		// request.
		FriendsList.currentPlatoon = new FriendListResponse((string[])parameters[2], (string[])parameters[4], party);
		// The GUI is sent a Clone of the stored party rather than the stored object itself.
		WebServicesCleanup.GetInstance().DispatchMessage<GUIMessages, FriendListResponse>((FriendListResponse)FriendsList.currentPlatoon.Clone());
		return FriendsList.currentPlatoon;
	}
}

// The pending party invitation, if any (parameter 1 names who sent it).
internal sealed class PendingPartyInviteRequest : SocialRequest<string, FriendsFetchResult>, FriendsRequest
{
	public PendingPartyInviteRequest() : base(165) { }

	protected override FriendsFetchResult ParseResponse(OperationResponse response)
	{
		// Without parameter 1 there is no pending invitation, and the answer is null rather than a
		// result.
		return response.Parameters.ContainsKey(1) ? new FriendsFetchResult((string)response.Parameters[1]) : null;
	}
}

// The players found under a name, with their online state.
internal sealed class FriendLookupRequest : SocialRequest<string, IList<Friend>>
{
	public FriendLookupRequest() : base(166) { }

	protected override IList<Friend> ParseResponse(OperationResponse response)
	{
		string[] names = (string[])response.Parameters[2];
		bool[] online = (bool[])response.Parameters[3];
		List<Friend> friends = new List<Friend>();
		// Online states are read by the names' positions, so parameter 3 must be at least as long
		// as parameter 2.
		for (int i = 0; i < names.Length; i++)
			friends.Add(new Friend(names[i]) { IsOnline = online[i] });
		return friends;
	}
}

// Adds or removes a friend; answers whether it was done, the reason when not, and the friend names after it.
internal abstract class FriendChangeRequest : SocialRequest<string, SelectionState2>
{
	protected FriendChangeRequest(byte operationCode) : base(operationCode) { }

	protected override SelectionState2 ParseResponse(OperationResponse response)
	{
		SelectionState2 state = new SelectionState2();
		// Parameter 149 must be present. Its absence throws before anything else is read.
		state.Succeeded = (bool)response.Parameters[149];
		// FriendNames is set only on success and FailureReason only on failure. The other keeps
		// its default.
		if (state.Succeeded)
			state.FriendNames = new HashSet<string>((string[])response.Parameters[2], System.StringComparer.CurrentCultureIgnoreCase);
		else
			state.FailureReason = (string)response.Parameters[7];
		return state;
	}
}

internal sealed class AddFriendRequest : FriendChangeRequest
{
	public AddFriendRequest() : base(167) { }
}

internal sealed class RemoveFriendRequest : FriendChangeRequest
{
	public RemoveFriendRequest() : base(168) { }
}
