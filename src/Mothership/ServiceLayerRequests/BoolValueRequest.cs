/*
 * A server request whose reply is a single boolean, read from response parameter 149. It is sent
 * with operation code 129 and an empty operation request.
 */
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

internal sealed class BoolValueRequest : CompletableTask<bool>, IServiceRequest, IAnswerOnComplete<bool>, IBoolValueRequest
{
    public BoolValueRequest() : base(StringLookup.Get(-1237742382), StringLookup.Get(-1237759858), 0)
    {
    }

    protected override byte GetOperationCode()
    {
        return 129;
    }

    protected override bool ParseResponse(OperationResponse response)
    {
        // The cast throws if the stored value is not a boxed bool.
        return (bool)response.Parameters[149];
    }

    protected override OperationRequest CreateOperationRequest()
    {
        return new OperationRequest();
    }
}
