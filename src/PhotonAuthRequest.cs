/*
 * Authenticates a username over Photon and returns the session ID, player ID and account level.
 * Inject must supply the username before Execute, because CreateOperationRequest sends it as
 * parameter 1 of operation 51. Whether it succeeds or fails, the request ends with isDone true.
 */
using ExitGames.Client.Photon;
using System;
using System.Collections.Generic;

internal sealed class PhotonAuthRequest : ParameterizedRequest<AuthResult>, Svelto.ServiceLayer.IServiceRequest, Svelto.Tasks.IAbstractTask, Svelto.Tasks.ITask, Svelto.ServiceLayer.IServiceRequest<string>, Svelto.ServiceLayer.IAnswerOnComplete<AuthResult>, IRequestDone
{
	private string username;

	private bool done;

	public bool isDone => done;

	public PhotonAuthRequest()
		: base(StringLookup.Get(-1237783805), StringLookup.Get(-1237783765), 0)
	{
	}

	private void SetDone(bool value)
	{
		done = value;
	}

	protected override byte GetOperationCode()
	{
		return 51;
	}

	protected override OperationRequest CreateOperationRequest()
	{
		Dictionary<byte, object> dictionary = new Dictionary<byte, object>();
		dictionary.Add(1, username);
		return new OperationRequest
		{
			OperationCode = GetOperationCode(),
			Parameters = dictionary
		};
	}

	public void Inject(string parameter)
	{
		username = parameter;
	}

	protected override AuthResult ParseResponse(OperationResponse response)
	{
		// Done is set before validation, so isDone turns true even when a missing parameter throws
		// below.
		SetDone(true);
		// The response must hold keys 50, 47 and 49. Each missing key throws its own exception,
		// and they are checked in that order.
		if (!response.Parameters.ContainsKey(50))
		{
			throw new Exception(StringLookup.Get(-1237783694));
		}
		if (!response.Parameters.ContainsKey(47))
		{
			throw new Exception(StringLookup.Get(-1237783927));
		}
		if (!response.Parameters.ContainsKey(49))
		{
			throw new Exception(StringLookup.Get(-1237783862));
		}
		// The casts require exact types: an int for keys 49 and 47, a long for key 50.
		int accountLevel = (int)response.Parameters[49];
		int playerId = (int)response.Parameters[47];
		long sessionId = (long)response.Parameters[50];
		return new AuthResult(sessionId, playerId, accountLevel);
	}

	public override void Execute()
	{
		base.Execute();
	}

	protected override void OnFailed(Exception exception)
	{
		// Marks the request done on failure as well, so callers waiting on isDone do not hang.
		SetDone(true);
		base.OnFailed(exception);
	}
}
