using ExitGames.Client.Photon;
using Svelto.ServiceLayer;
using WebServices;

// The request bases the game's Photon requests derive from under their several names; all of them go through ServiceRequestBase.
internal abstract class ParameterizedRequest<T> : ServiceRequestBase<T>
{
	protected ParameterizedRequest(string errorTitle, string errorBody, int retries) : base(errorTitle, errorBody, retries) { }
}

/// <summary>
/// These bases only pass title, body and retry count to ServiceRequestBase. Only the name differs.
/// </summary>
internal abstract class ServiceQueryBase<T> : ServiceRequestBase<T>
{
	protected ServiceQueryBase(string errorTitle, string errorBody, int retries) : base(errorTitle, errorBody, retries) { }
}

internal abstract class FriendRequestBase<T> : ServiceRequestBase<T>
{
	protected FriendRequestBase(string errorTitle, string errorBody, int retries) : base(errorTitle, errorBody, retries) { }
}

internal abstract class PhotonRequest<T> : ServiceRequestBase<T>
{
	protected PhotonRequest(string errorTitle, string errorBody, int retries) : base(errorTitle, errorBody, retries) { }
}

// Its third argument is the operation code, and its answer is the response itself.
internal abstract class RawResponseRequest<T> : ServiceRequestBase<T>
{
	readonly byte operationCode;

	/// <summary>
	/// The base gets 0 retries. Only the low byte of the code is kept: 300 becomes 44.
	/// </summary>
	protected RawResponseRequest(string errorTitle, string errorBody, int operationCode) : base(errorTitle, errorBody, 0)
	{
		this.operationCode = (byte)operationCode;
	}

	protected override byte GetOperationCode()
	{
		return operationCode;
	}

	protected override T ParseResponse(OperationResponse response)
	{
		// T must be OperationResponse, a base of it or an interface it has. Any other T throws
		// InvalidCastException here.
		return (T)(object)response;
	}
}

// A request whose answer carries no value: success is the server's acknowledgement.
internal abstract class PhotonRequestBase : ServiceRequestBase<OperationResponse>, IAnswerOnComplete
{
	protected PhotonRequestBase(string errorTitle, string errorBody, int retries) : base(errorTitle, errorBody, retries) { }

	protected override OperationResponse ParseResponse(OperationResponse response)
	{
		return response;
	}

	public IServiceRequest SetAnswer(IServiceAnswer answer)
	{
		// Adapts an answer without a value: the response is dropped and succeed, when set, is
		// called with nothing. Failed passes through as it is.
		return SetAnswer(new ServiceAnswer<OperationResponse>(delegate { if (answer.succeed != null) answer.succeed(); }, answer.failed));
	}
}

internal abstract class OperationRequestBase : PhotonRequestBase
{
	protected OperationRequestBase(string errorTitle, string errorBody, int retries) : base(errorTitle, errorBody, retries) { }
}
