/*
 * Sends operation 61 with an empty parameter set and builds a PartState from the hashtable at
 * response parameter 69.
 */
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

internal sealed class PlayerStatusRequest : MaintenanceAwareRequest<PartState>, IServiceRequest, IAnswerOnComplete<PartState>, IPlayerStatusRequest
{
    public PlayerStatusRequest()
        : base(StringLookup.Get(-1237719679), StringLookup.Get(-1237797282), 0)
    {
    }

    protected override byte GetOperationCode()
    {
        return 61;
    }

    protected override OperationRequest CreateOperationRequest()
    {
        return new OperationRequest
        {
            Parameters = new Dictionary<byte, object>(),
            OperationCode = GetOperationCode()
        };
    }

    protected override PartState ParseResponse(OperationResponse response)
    {
        // The two booleans and the integer are read by key and converted with Convert, so loosely
        // typed values still work; for example, a stored int 1 becomes true.
        Hashtable data = (Hashtable)response.Parameters[69];
        bool isActive = Convert.ToBoolean(data[StringLookup.Get(-1237797250)]);
        int slot = Convert.ToInt32(data[StringLookup.Get(-1237797269)]);
        bool isHighlighted = Convert.ToBoolean(data[StringLookup.Get(-1237797492)]);
        return new PartState(isActive, slot, isHighlighted);
    }
}
