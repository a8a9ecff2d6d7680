/*
 * UintPair holds two unsigned ids. PlayerNameRequest sends operation 8 without parameters and
 * returns the string found at response parameter 2.
 */
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

internal sealed class UintPair
{
    public uint FirstId;

    public uint SecondId;
}

internal sealed class PlayerNameRequest : MaintenanceAwareRequest<string>, IAnswerOnComplete<string>, IServiceRequest, INameRequest
{
    public PlayerNameRequest()
        : base(StringLookup.Get(-1237742382), StringLookup.Get(-1237756549), 3)
    {
    }

    protected override byte GetOperationCode()
    {
        return 8;
    }

    protected override string ParseResponse(OperationResponse response)
    {
        // The direct cast throws InvalidCastException if the value is not a string.
        return (string)response.Parameters[2];
    }

    protected override OperationRequest CreateOperationRequest()
    {
        return new OperationRequest
        {
            OperationCode = GetOperationCode()
        };
    }
}
