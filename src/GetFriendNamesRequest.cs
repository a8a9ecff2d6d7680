/*
 * Service request for the friend-name list. It answers from FriendListState.CachedFriendNames when
 * that cache is set, and otherwise sends operation 8 through the base request. Parsing a response
 * fills the cache. Both paths hand back a fresh case-insensitive copy, so a caller changing the
 * answer never changes the cache.
 */
using Authentication;
using ExitGames.Client.Photon;
using LobbyServiceLayer.Photon;
using Mothership;
using Svelto.DataStructures;
using Svelto.ServiceLayer;
using System;
using System.Collections.Generic;
using Svelto.Context;
using LobbyServiceLayer;

sealed class GetFriendNamesRequest : FriendRequestBase<HashSet<string>>, IServiceRequest, IAnswerOnComplete<HashSet<string>>, IPlayerListRequest
{
    public GetFriendNamesRequest() : base (StringLookup.Get(-1237742382), StringLookup.Get(-1237745192), 0)
    {}

    [System.Runtime.CompilerServices.SpecialName]
    protected override byte GetOperationCode()
    {
        return 8;
    }

    public override void Execute()
    {
        if (FriendListState.CachedFriendNames != null)
        {
            // With no answer or no succeed callback, the cached path ends with no result
            // delivered.
            if (GetAnswer() != null && GetAnswer().succeed != null)
                GetAnswer().succeed(new HashSet<string>(FriendListState.CachedFriendNames, StringComparer.InvariantCultureIgnoreCase));
        }
        else
        {
            base.Execute();
        }
    }

    protected override OperationRequest CreateOperationRequest()
    {
        OperationRequest request = new OperationRequest();
        request.OperationCode = GetOperationCode();
        return request;
    }

    protected override HashSet<string> ParseResponse(OperationResponse response)
    {
        // Parameter 15 of the response holds the name array.
        string[] accountIds = (string[])response.Parameters[15];
        FriendListState.CachedFriendNames = new HashSet<string>(accountIds,StringComparer.InvariantCultureIgnoreCase);
        return new HashSet<string>(FriendListState.CachedFriendNames ,StringComparer.InvariantCultureIgnoreCase);
    }
}
