/*
 * Shows the names of members whose status is Pending in the requests list. Members arrive from the
 * ClanMembersUpdatedEvent subscription made in the constructor and from GetLoadTask's own-clan
 * request. Both go through ShowRequests, which fills the list and then calls the refresh
 * listeners, so SetView must come first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Robocraft.GUI;
using Svelto.ServiceLayer;

// The requests to join the player's clan: its members still pending, kept up to date as the members change.
internal sealed class ClanRequestsDispatcher
{
	readonly FriendRequestFactory requestFactory;
	GenericListComponent list;
	ClanViewMode viewMode;
	Action refreshed = delegate { };

	public ClanRequestsDispatcher(FriendRequestFactory requestFactory, Provider provider)
	{
		this.requestFactory = requestFactory;
		provider.Subscribe<ClanMembersUpdatedEvent, ClanMember[], PlayerFilterCriteria>((members, criteria) => ShowRequests(members), null);
	}

	public void SetView(GenericListComponent requestsList)
	{
		list = requestsList;
	}

	public void SetClanView(ClanViewMode mode, string tag)
	{
		viewMode = mode;
	}

	public void AddRefreshListener(Action listener)
	{
		refreshed += listener;
	}

	public IEnumerator GetLoadTask()
	{
		// Only the player's own clan has join requests to show; in any other mode nothing loads
		// and the list keeps its contents.
		if (viewMode != ClanViewMode.YourClan)
			yield break;
		ILoadMyClanRequest myClan = requestFactory.Create<ILoadMyClanRequest>();
		myClan.SetAnswer(new ServiceAnswer<ClanDataSnapshot>(clan => ShowRequests(clan == null ? new ClanMember[0] : clan.MemberEntries), ErrorDialogueService.ShowServiceError));
		yield return myClan;
	}

	void ShowRequests(ClanMember[] members)
	{
		List<string> pending = new List<string>();
		// A null clan arrives here as an empty array, which empties the list.
		foreach (ClanMember member in members)
			if (member.GetStatus() == ClanMemberStatus.Pending)
				pending.Add(member.Name);
		list.SetItems(pending.ToArray());
		refreshed();
	}
}
