using Svelto.Command;
using Svelto.IoC;
using Svelto.ServiceLayer;

// After joining a clan: the player's clan info, kept for the session, is fetched again when it names another clan.
internal sealed class OpenClanCommand : ICommand, IInjectableCommand<string>
{
	string clanName;

	[Inject] internal IServiceRequestFactory RequestFactory { private get; set; }

	public ICommand Inject(string name)
	{
		clanName = name;
		return this;
	}

	public void Execute()
	{
		if (FriendsList.mPlayerClanInfo != null && FriendsList.mPlayerClanInfo.ClanName == clanName)
			return;
		FriendsList.mPlayerClanInfo = null;
		IClanInfoRequest request = RequestFactory.Create<IClanInfoRequest>();
		request.SetAnswer(new ServiceAnswer<SocialServiceLayer.ClanInfo>(ErrorDialogueService.ShowServiceError));
		((IServiceRequest)request).Execute();
	}
}
