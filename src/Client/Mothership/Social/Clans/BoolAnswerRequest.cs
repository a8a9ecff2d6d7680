using ExitGames.Client.Photon;

internal sealed class BoolAnswer
{
	public readonly bool Response;

	public BoolAnswer(bool response)
	{
		Response = response;
	}
}

// Asks the social server whether adding friends is limited to the whitelist (parameter 149 of the answer).
internal sealed class BoolAnswerRequest : SocialRequest<string, BoolAnswer>, IBoolAnswerRequest
{
	bool answer;

	public BoolAnswerRequest() : base(169) { }

	public bool GetAnswer()
	{
		return answer;
	}

	public void SetAnswer(bool value)
	{
		answer = value;
	}

	protected override BoolAnswer ParseResponse(OperationResponse response)
	{
		answer = (bool)response.Parameters[149];
		return new BoolAnswer(answer);
	}
}
