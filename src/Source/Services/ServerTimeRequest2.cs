/*
 * Builds a Photon operation request with no parameters and reads the server time from the response
 * as a Windows file time, converted to a UTC DateTime.
 */
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

sealed class ServerTimeRequest2 : CompletableTask<DateTime>, IServiceRequest, IAnswerOnComplete<DateTime>, ServerTimeRequest
{
	public ServerTimeRequest2() : base(StringLookup.Get(-1237742382), StringLookup.Get(-1237796614), 0)
	{
	}

	protected override byte GetOperationCode()
	{
		return 63;
	}

	protected override OperationRequest CreateOperationRequest()
	{
		return new OperationRequest
		{
			OperationCode = GetOperationCode(),
			Parameters    = new Dictionary<byte, object>()
		};
	}

	protected override DateTime ParseResponse(OperationResponse response)
	{
		// Parameter 71 must be present and boxed as a long; otherwise the lookup or the unboxing
		// cast throws.
		return DateTime.FromFileTimeUtc((long)response.Parameters[71]);
	}
}
