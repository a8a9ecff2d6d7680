using ExitGames.Client.Photon;
using Svelto.ServiceLayer;
using Svelto.Tasks;
using WebServices;

// Base of the social requests: an operation code, the parameter the request was given (sent as parameter 1) and the
// answer its subclass reads from the response; it can be yielded as a task.
internal abstract class SocialRequest<TParameter, TResult> : ServiceRequestBase<TResult>, IServiceRequest<TParameter>, ITask
{
	readonly byte operationCode;
	protected TParameter parameter;
	bool done;

	protected SocialRequest(byte operationCode) : base("strSocialErrorTitle", "strSocialErrorBody", 0)
	{
		this.operationCode = operationCode;
	}

	public bool isDone
	{
		get { return done; }
	}

	public void Inject(TParameter value)
	{
		parameter = value;
	}

	public override void Execute()
	{
		done = false;
		base.Execute();
	}

	protected override byte GetOperationCode()
	{
		return operationCode;
	}

	protected override OperationRequest CreateOperationRequest()
	{
		OperationRequest request = new OperationRequest();
		request.Parameters[1] = parameter;
		return request;
	}

	protected override void OnSucceeded()
	{
		done = true;
		base.OnSucceeded();
	}

	protected override void OnFailed(System.Exception exception)
	{
		done = true;
		base.OnFailed(exception);
	}
}
