/*
 * Queries quitter information and builds it from a boolean at response parameter 19 and an integer
 * at parameter 15; both casts unbox, so a missing or differently typed value throws.
 */
using ExitGames.Client.Photon;

using LobbyServiceLayer;

using Svelto.ServiceLayer;

internal sealed class QuitterInfoRequest : ServiceQueryBase<QuitterInfo>, IServiceRequest, IAnswerOnComplete<QuitterInfo>, IQuitterRequest
{
    public QuitterInfoRequest() 
        : base(StringLookup.Get(-1237724031), StringLookup.Get(-1237723971), 3)
    {
    }

    protected override byte GetOperationCode()
    {
        return 3;
    }

    protected override QuitterInfo ParseResponse(OperationResponse response)
    {
        bool wasOutsideZone = (bool)response.Parameters[19];
        int buildMedalId = (int)response.Parameters[15];
        return new QuitterInfo(wasOutsideZone, buildMedalId);
    }
}
