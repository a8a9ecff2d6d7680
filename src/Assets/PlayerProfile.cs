using ExitGames.Client.Photon;
using Svelto.IoC;
using Svelto.ServiceLayer;

// The player's progression, loaded from the server once the profile is made: the player's level.
internal sealed class PlayerProfile : IDependenciesInjectedListener
{
	readonly PlayerProgression progression = new PlayerProgression();

	[Inject] internal FriendRequestFactory RequestFactory { private get; set; }

	public void OnDependenciesInjected()
	{
		// The level stays 0 until the answer arrives; a failure shows the service error and leaves
		// it at 0.
		RequestFactory.Create<PlayerProgressionRequest>().SetAnswer(new ServiceAnswer<uint>(level => progression.level = level, ErrorDialogueService.ShowServiceError)).Execute();
	}

	public PlayerProgression GetProgression()
	{
		return progression;
	}
}

internal sealed class PlayerProgression
{
	public uint level;
}

// The player's level (parameter 2).
internal sealed class PlayerProgressionRequest : SocialRequest<string, uint>
{
	public PlayerProgressionRequest() : base(178) { }

	protected override uint ParseResponse(OperationResponse response)
	{
		// The server sends the level as an int: it is unboxed as int, then cast to uint.
		return (uint)(int)response.Parameters[2];
	}
}
