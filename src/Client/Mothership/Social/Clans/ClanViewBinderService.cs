using Mothership.GUI.Social;

// Gives each part of the clan section its piece of the section view.
internal sealed class ClanViewBinderService
{
	public void Bind(YourClanView view, CreateClanDispatcher createClan, MyClanDispatcher myClan, MembersListDispatcher membersList, ClanRequestsDispatcher clanRequests)
	{
		createClan.SetView(view.invitationsList);
		myClan.SetView(view.clanAvatar);
		membersList.SetView(view.membersList);
		clanRequests.SetView(view.requestsList);
	}
}
