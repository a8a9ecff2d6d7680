/*
 * Sends operation 86 with no parameters and wraps response parameter 1, converted to bool, in a
 * ReviewStatus.
 */
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

// Whether the server wants the player asked for a review: op 86, the answer in parameter 1.
internal sealed class ReviewStatusRequest : ServiceQueryBase<ReviewStatus>
{
	public ReviewStatusRequest() : base("strWebServicesError", "strUnableLoadReviewData", 0)
	{
	}

	protected override byte GetOperationCode()
	{
		return 86;
	}

	protected override OperationRequest CreateOperationRequest()
	{
		return new OperationRequest { Parameters = new Dictionary<byte, object>() };
	}

	protected override ReviewStatus ParseResponse(OperationResponse response)
	{
		// A numeric value counts as true when it is non-zero. A missing parameter 1 makes the
		// indexer throw.
		return new ReviewStatus(Convert.ToBoolean(response.Parameters[1]));
	}
}

internal sealed class ReviewStatus
{
	public readonly bool ReviewRequested;

	public ReviewStatus(bool requested)
	{
		ReviewRequested = requested;
	}
}
