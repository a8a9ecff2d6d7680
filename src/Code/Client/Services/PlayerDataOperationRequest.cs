/*
 * Sends the injected friend list response to the server as a Photon operation with code 2. The
 * friends go under parameter key 2 and the pending requests under key 4. Execute first updates the
 * local cache with the same response, then lets the base class send.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

sealed class PlayerDataOperationRequest : OperationRequestBase, IServiceRequest, IServiceRequest<FriendListResponse>, IPlayerDataOperationRequest
{
    private FriendListResponse response;

    public PlayerDataOperationRequest() : base(StringLookup.Get(-1237724031), StringLookup.Get(-1237726561), 0)
    {
    }

    protected override byte GetOperationCode()
    {
        return 2;
    }

    protected override OperationRequest CreateOperationRequest()
    {
        OperationRequest request = new OperationRequest();
        request.OperationCode = GetOperationCode();
        Dictionary<byte, object> parameters = new Dictionary<byte, object>();
        parameters.Add(2, response.GetFriends());
        parameters.Add(4, response.GetPendingRequests());
        request.Parameters = parameters;
        return request;
    }

    /// <summary>
    /// Must be called before Execute, because both the cache update and CreateOperationRequest read
    /// this field.
    /// </summary>
    public void Inject(FriendListResponse response)
    {
        this.response = response;
    }

    public override void Execute()
    {
        ServiceLayerCleanup.GetInstance().UpdateCache(response);
        base.Execute();
    }
}
