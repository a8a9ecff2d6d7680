/*
 * Callers ask the request factory for the interface, and PremiumDataRequest answers it with
 * PremiumData, whose time left decides premium status.
 */
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

internal interface LoadPremiumDataRequest : IServiceRequest, IAnswerOnComplete<PremiumData>
{
}

// The player's premium membership: op 81, the seconds of premium left in parameter 86.
internal sealed class PremiumDataRequest : ServiceQueryBase<PremiumData>, LoadPremiumDataRequest
{
	public PremiumDataRequest() : base("strWebServicesError", "strUnableLoadPremium", 0)
	{
	}

	protected override byte GetOperationCode()
	{
		return 81;
	}

	protected override OperationRequest CreateOperationRequest()
	{
		// Parameters is set to an empty, non-null table because the request carries no arguments.
		return new OperationRequest { Parameters = new Dictionary<byte, object>() };
	}

	protected override PremiumData ParseResponse(OperationResponse response)
	{
		return new PremiumData(TimeSpan.FromSeconds(Convert.ToDouble(response.Parameters[86])));
	}
}

internal sealed class PremiumData
{
	public readonly TimeSpan TimeLeft;

	public PremiumData(TimeSpan timeLeft)
	{
		TimeLeft = timeLeft;
	}

	public bool IsPremium()
	{
		// Zero or negative time left counts as not premium.
		return TimeLeft > TimeSpan.Zero;
	}
}
