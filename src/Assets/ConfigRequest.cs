/*
 * Fetches the server settings dictionary and serves it from a static cache once any response has
 * been parsed.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ExitGames.Client.Photon;
using LobbyServiceLayer;
using Svelto.ServiceLayer;
using Svelto.Tasks;

internal sealed class ConfigRequest : ParameterizedRequest<Dictionary<string, object>>, IServiceRequest, IAnswerOnComplete<Dictionary<string, object>>, IConfigRequest
{
    public ConfigRequest()
        : base(StringLookup.Get(-1237742382), StringLookup.Get(-1237780982), 0) {}

    protected override byte GetOperationCode()
    {
        return 24;
    }

    /// <summary>
    /// After the first successful parse, the cached dictionary goes straight to the answer, so no
    /// further request is sent.
    /// </summary>
    public override void Execute()
    {
        if (FriendsList.serverSettings != null)
        {
            this.GetAnswer().succeed(FriendsList.serverSettings);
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
            OperationCode = this.GetOperationCode()
        };
    }

    /// <summary>
    /// Parameter 30 must hold a string-keyed dictionary, or the lookup or cast throws; the result
    /// becomes the shared cache before it is returned.
    /// </summary>
    protected override Dictionary<string, object> ParseResponse(OperationResponse response)
    {
        Dictionary<string, object> dictionary = (Dictionary<string, object>)response.Parameters[30];
        FriendsList.serverSettings = dictionary;
        return dictionary;
    }
}
