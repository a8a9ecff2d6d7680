/*
 * Sends a request once per concrete request type and replays the stored response on later runs.
 * The cache is static and keyed by the runtime type name, so every instance of the same subclass
 * shares one entry. Calling ClearCachedResponse forces the next Execute to send again.
 */
using ExitGames.Client.Photon;
using Svelto.Command;
using Svelto.Tasks;
using System.Collections.Generic;
using UnityEngine;

internal class CachedResponseRequest : RawResponseRequest<object>
{
	private static Dictionary<string, OperationResponse> cachedResponses = new Dictionary<string, OperationResponse>();

	public CachedResponseRequest(string name, string description, int code)
		: base(name, description, code)
	{
		// If the service fails, the alternative behaviour quits the application.
		serviceBehaviour.SetAlternativeBehaviour(delegate
		{
			Application.Quit();
		}, StringTableBase<StringTable>.Instance.GetString(StringLookup.Get(-1237732987)));
	}

	public override void Execute()
	{
		if (cachedResponses.ContainsKey(GetType().Name))
		{
			base.OnOperationResponse(cachedResponses[GetType().Name]);
		}
		else
		{
			AuthenticationCleanup.GetInstance().Send(new OperationSession(this));
		}
	}

	public override void OnOperationResponse(OperationResponse response)
	{
		// The response is stored before it is passed on, so any later Execute of this type replays
		// it without sending.
		cachedResponses[GetType().Name] = response;
		base.OnOperationResponse(response);
	}

	public void ClearCachedResponse()
	{
		cachedResponses.Remove(GetType().Name);
	}
}
