/*
 * Requests the results of a previous battle identified by a string sent as parameter 1, and
 * unpacks eight integer statistics from numbered response parameters.
 */
using System.Collections.Generic;

using ExitGames.Client.Photon;

using SocialServiceLayer.Photon;

using Svelto.ServiceLayer;

internal sealed class PreviousBattlesRequest : ParameterizedRequest<GetNewPreviousBattleRequestData>, IServiceRequest, IServiceRequest<string>, IAnswerOnComplete<GetNewPreviousBattleRequestData>, IPreviousBattleRequest
{
    private string parameter;

    public PreviousBattlesRequest() 
        : base(StringLookup.Get(-1237780494), StringLookup.Get(-1237780728), 0) {}

    protected override byte GetOperationCode()
    {
        return 53;
    }

    protected override OperationRequest CreateOperationRequest()
    {
        Dictionary<byte, object> dictionary = new Dictionary<byte, object>();
        dictionary.Add(1, this.parameter);

        return new OperationRequest
        {
            OperationCode = this.GetOperationCode(),
            Parameters = dictionary
        };
    }

    /// <summary>
    /// Must be called before the operation request is created; otherwise parameter 1 is sent as
    /// null.
    /// </summary>
    public void Inject(string value)
    {
        this.parameter = value;
    }

    /// <summary>
    /// Each value is unboxed with a cast, so every parameter must be present and hold a boxed int,
    /// or a KeyNotFoundException or InvalidCastException is thrown.
    /// </summary>
    protected override GetNewPreviousBattleRequestData ParseResponse(OperationResponse response)
    {
        int competitionKills = (int)response.Parameters[56];
        int competitionScore = (int)response.Parameters[57];
        int experienceEarned = (int)response.Parameters[58];
        int fusionEarned = (int)response.Parameters[59];
        int reputationEarned = (int)response.Parameters[61];
        int damageDone = (int)response.Parameters[50];
        int kills = (int)response.Parameters[54];
        int deaths = (int)response.Parameters[55];

        // Score comes before kills here, although their keys are 57 and 56.
        return new GetNewPreviousBattleRequestData(competitionScore, competitionKills, experienceEarned, fusionEarned, reputationEarned, damageDone, kills, deaths);
    }
}
