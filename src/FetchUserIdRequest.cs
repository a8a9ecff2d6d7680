/*
 * Sends the Photon request that fetches a user id. Inject sets the id to send.
 * CreateOperationRequest places it under parameter key 43 with the fixed operation code.
 * ParseResponse reads a value back from the same key 43 of the response.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

sealed class FetchUserIdRequest : MaintenanceAwareRequest<uint>, IServiceRequest<uint>, IFetchUserIdRequest
{
    uint _id;

    public FetchUserIdRequest() : base(StringLookup.Get(-1237742382), StringLookup.Get(-1237758417), 0)
    { }


    public void Inject(uint id)
    {
        this._id = id;
    }

    protected override byte GetOperationCode() { return 39; }

    protected override OperationRequest CreateOperationRequest()
    {   
        var parameters         = new Dictionary<byte, object>();
        // Convert.ToInt32 throws OverflowException for ids above int.MaxValue.
        parameters[43]   = System.Convert.ToInt32(_id);
        var operationRequest = new OperationRequest();
        operationRequest.Parameters = parameters;
        operationRequest.OperationCode = GetOperationCode();
        return operationRequest;
    }

    protected override uint ParseResponse(OperationResponse response)
    {
        // The response value is unboxed as int, so it must arrive as an Int32. Negative values
        // make Convert.ToUInt32 throw OverflowException.
        return System.Convert.ToUInt32((int) response.Parameters[43]);
    }
}
