using System.Collections;
using System.Collections.Generic;
using Robocraft.GUI;
using Svelto.ServiceLayer;
using Svelto.Tasks;

// The clan section's member list: a row for each member of the clan shown, and the player's friend list, which tells
// whom the player may invite to the party. A change of the clan's members shows at once.
internal sealed class MembersListDispatcher : BaseSocialViewDispatcher
{
	readonly FriendRequestFactory requestFactory;
	readonly List<ClanMemberItem> items = new List<ClanMemberItem>();
	GenericListComponent list;
	FriendListResponse friendList;
	ClanViewMode viewMode;
	string clanTag;

	public MembersListDispatcher(FriendRequestFactory requestFactory, Provider provider)
	{
		this.requestFactory = requestFactory;
		provider.Subscribe<ClanMembersUpdatedEvent, ClanMember[], PlayerFilterCriteria>((members, criteria) => ShowMembers(members), null);
	}

	public void SetView(GenericListComponent membersList)
	{
		list = membersList;
	}

	public void SetClanView(ClanViewMode mode, string tag)
	{
		viewMode = mode;
		clanTag = tag;
	}

	public IEnumerator GetLoadTask()
	{
		FriendsListRequest friends = requestFactory.Create<FriendsListRequest>();
		friends.SetAnswer(new ServiceAnswer<FriendListResponse>(SetFriendListData, ErrorDialogueService.ShowServiceError));
		yield return (ITask)friends;
		if (viewMode == ClanViewMode.NoClan)
		{
			ShowMembers(new ClanMember[0]);
			yield break;
		}
		ServiceAnswer<ClanDataSnapshot> answer = new ServiceAnswer<ClanDataSnapshot>(clan => ShowMembers(clan == null ? new ClanMember[0] : clan.MemberEntries), ErrorDialogueService.ShowServiceError);
		if (viewMode == ClanViewMode.YourClan)
		{
			ILoadMyClanRequest myClan = requestFactory.Create<ILoadMyClanRequest>();
			myClan.SetAnswer(answer);
			yield return myClan;
		}
		else
		{
			ILoadClanInfoRequest clan = requestFactory.Create<ILoadClanInfoRequest, string>(clanTag);
			clan.SetAnswer(answer);
			yield return clan;
		}
	}

	void ShowMembers(ClanMember[] members)
	{
		items.Clear();
		string[] names = System.Array.ConvertAll(members, member => member.Name);
		UnityEngine.GameObject[] rows = list.SetItems(names);
		for (int i = 0; i < members.Length; i++)
			items.Add(new ClanMemberItem(members[i], rows[i]));
	}

	public FriendListResponse GetFriendListData()
	{
		return friendList;
	}

	public void SetFriendListData(FriendListResponse friends)
	{
		friendList = friends;
	}

	public int GetItemCount()
	{
		return items.Count;
	}

	public T GetItem<T>(int index)
	{
		return (T)(object)items[index];
	}

	// A friend list sent on the social bus is the player's latest.
	public override void HandleMessage(object message)
	{
		if (message is FriendListResponse)
			SetFriendListData((FriendListResponse)message);
	}
}

// A row of the member list: the member, and its invite-to-party button.
internal sealed class ClanMemberItem
{
	public readonly ClanMember Member;
	public readonly bool OnlineStatus;
	readonly UnityEngine.GameObject row;

	public ClanMemberItem(ClanMember member, UnityEngine.GameObject row)
	{
		Member = member;
		OnlineStatus = member.IsOnline;
		this.row = row;
	}

	public void SetInviteEnabled(bool enabled)
	{
		UnityEngine.Transform button = row.transform.Find("InviteToParty");
		if (button != null)
			button.GetComponent<UIButton>().isEnabled = enabled;
	}
}
