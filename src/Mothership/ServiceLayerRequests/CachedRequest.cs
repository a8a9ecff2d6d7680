/*
 * Base class for server requests whose first response is kept and replayed. Execute sends the
 * request once, OnOperationResponse stores the reply, and later Execute calls feed the stored
 * reply straight to the base handling. The cache is static, so every subclass shares it, with
 * entries keyed by the concrete type name.
 */
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;

internal abstract class CachedRequest<T> : MaintenanceAwareRequest<T>
{
    private static Dictionary<string, OperationResponse> _cachedResponses = new Dictionary<string, OperationResponse>();

    public CachedRequest(string serviceName, string methodName, int history) : base(serviceName, methodName, history)
    {
        // Registers quitting the application as the service's alternative behaviour, paired with a
        // localized string.
        serviceBehaviour.SetAlternativeBehaviour(new Action(Application.Quit), StringTableBase<StringTable>.Instance.GetString(StringLookup.Get(-1237732987)));
    }

    public override void Execute()
    {
        if (_cachedResponses.ContainsKey(GetType().Name))
        {
            base.OnOperationResponse(_cachedResponses[GetType().Name]);
        }
        else
        {
            AuthenticationCleanup.GetInstance().Send(new OperationSession(this));
        }
    }

    public override void OnOperationResponse(OperationResponse response)
    {
        _cachedResponses[GetType().Name] = response;
        base.OnOperationResponse(response);
    }

    public void ClearCache()
    {
        // Removing the entry makes the next Execute go to the server again.
        _cachedResponses.Remove(GetType().Name);
    }
}
