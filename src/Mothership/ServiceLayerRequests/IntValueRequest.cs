/*
 * Requests an integer from the server and caches it in FriendListState.CachedIntValue. While a
 * value is cached, Execute reports it to the answer and marks the task done without sending
 * anything.
 */
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

internal sealed class IntValueRequest : CompletableTask<IntValueResponse>, IServiceRequest, IAnswerOnComplete<IntValueResponse>, IIntValueRequest
{
    public IntValueRequest() : base(StringLookup.Get(-1237719679), StringLookup.Get(-1237794876), 0)
    {
    }

    /// <summary>
    /// Clearing the cache makes the next Execute fetch the value from the server.
    /// </summary>
    void IIntValueRequest.ClearCachedValue()
    {
        FriendListState.CachedIntValue = null;
    }

    public override void Execute()
    {
        // HasValue distinguishes "never fetched or cleared" from a cached zero.
        if (FriendListState.CachedIntValue.HasValue)
        {
            if (GetAnswer() != null && GetAnswer().succeed != null)
            {
                GetAnswer().succeed(new IntValueResponse(FriendListState.CachedIntValue.Value));
            }

            MarkDone();
        }
        else
        {
            base.Execute();
        }
    }

    protected override OperationRequest CreateOperationRequest()
    {
        return new OperationRequest
        {
            OperationCode = GetOperationCode(),
            Parameters = new Dictionary<byte, object>()
        };
    }

    protected override IntValueResponse ParseResponse(OperationResponse response)
    {
        // The value is read from parameter 143 and cached before the response is built, so a later
        // Execute can answer locally.
        int value = (int)response.Parameters[143];
        FriendListState.CachedIntValue = value;
        return new IntValueResponse(value);
    }

    protected override void OnFailed(Exception exception)
    {
        // The task is marked done before the base failure handling runs, so a failed request still
        // ends.
        MarkDone();
        base.OnFailed(exception);
    }

    protected override byte GetOperationCode()
    {
        return 123;
    }
}
