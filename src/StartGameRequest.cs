using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

// Asks the web services to start a game (operation 182); parameter 1 carries the flag it is sent with.
internal sealed class StartGameRequest : PhotonRequestBase, IServiceRequest<bool>
{
	bool flag;

	public StartGameRequest() : base("strRobocloudError", "strUnableStartGame", 0)
	{
	}

	/// <summary>
	/// The flag stays false unless this is called before Execute.
	/// </summary>
	public void Inject(bool value)
	{
		flag = value;
	}

	protected override byte GetOperationCode()
	{
		return 182;
	}

	protected override OperationRequest CreateOperationRequest()
	{
		OperationRequest request = new OperationRequest();
		request.Parameters[1] = flag;
		return request;
	}
}
