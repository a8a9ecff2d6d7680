/*
 * Clan avatar loading expects SetView and SetClanView first; GetLoadTask then runs as a coroutine.
 * In YourClan mode it first looks up the player's clan name, then requests that clan's avatar and
 * yields until a callback arrives. ShowAvatar sets the texture and fires the refresh listeners.
 */
using System;
using System.Collections;
using UnityEngine;

// The clan section's head: the avatar of the clan shown (the player's own, or another by name), dropped when the player
// leaves the clan.
internal sealed class MyClanDispatcher
{
	readonly FriendRequestFactory requestFactory;
	readonly IAvatarLoader avatarLoader;
	UITexture avatar;
	ClanViewMode viewMode;
	string clanTag;
	Action refreshed = delegate { };

	public MyClanDispatcher(FriendRequestFactory requestFactory, Provider provider, IAvatarLoader avatarLoader)
	{
		this.requestFactory = requestFactory;
		this.avatarLoader = avatarLoader;
		provider.Subscribe<ClanLeftEvent>(OnClanLeft, null);
	}

	public void SetView(UITexture clanAvatar)
	{
		avatar = clanAvatar;
	}

	public void SetClanView(ClanViewMode mode, string tag)
	{
		viewMode = mode;
		clanTag = tag;
	}

	public void AddRefreshListener(Action listener)
	{
		refreshed += listener;
	}

	public IEnumerator GetLoadTask()
	{
		// A local copy that the YourClan answer may overwrite; other modes keep the given tag.
		string clanName = clanTag;
		if (viewMode == ClanViewMode.NoClan)
			yield break;
		if (viewMode == ClanViewMode.YourClan)
		{
			ILoadMyClanRequest myClan = requestFactory.Create<ILoadMyClanRequest>();
			// A null snapshot leaves the name null, so the task ends below without an avatar.
			myClan.SetAnswer(new Svelto.ServiceLayer.ServiceAnswer<ClanDataSnapshot>(clan => clanName = clan == null ? null : clan.Clan.ClanName, ErrorDialogueService.ShowServiceError));
			yield return myClan;
		}
		if (string.IsNullOrEmpty(clanName))
			yield break;
		bool loading = true;
		// Both callbacks show their texture and end the wait loop.
		avatarLoader.RequestAvatarImage(clanName, texture => { ShowAvatar(texture); loading = false; }, texture => { ShowAvatar(texture); loading = false; }, true);
		while (loading)
			yield return null;
	}

	void ShowAvatar(Texture2D texture)
	{
		avatar.mainTexture = texture;
		refreshed();
	}

	void OnClanLeft()
	{
		ShowAvatar(null);
	}
}
