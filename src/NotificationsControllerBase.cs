using System.Collections.Generic;
using Mothership.GUI.Social;
using Svelto.Context;
using Svelto.IoC;

// Base of the notification boxes' controllers: the lines the box shows, added as the social events come, and the event
// subscriptions, dropped when the context ends.
internal abstract class NotificationsControllerBase : IWaitForFrameworkDestruction
{
	/// <summary>
	/// Every line received is kept while the box lives. Each new one sends the whole list to the
	/// view again.
	/// </summary>
	readonly List<string> lines = new List<string>();
	NotificationsBoxView view;
	protected Provider events;

	[Inject] internal ServiceContainer Services { private get; set; }

	public void Bind(NotificationsBoxView box)
	{
		view = box;
		// Subscribe uses this provider, so it is created first.
		events = Services.CreateProvider();
		Subscribe();
	}

	protected abstract void Subscribe();

	/// <summary>
	/// Needs Bind first, where the view is set.
	/// </summary>
	protected void Notify(string line)
	{
		lines.Add(line);
		view.notifications.SetItems(lines.ToArray());
	}

	public void OnFrameworkDestroyed()
	{
		// Ends the subscriptions. Before Bind, events is null and this throws.
		events.Dispose();
	}
}

// Tells of the clan invitations received.
internal sealed class ClanNotificationsController : NotificationsControllerBase
{
	protected override void Subscribe()
	{
		events.Subscribe<ClanInviteReceivedEvent, ClanInviteData>(OnClanInvite, null);
	}

	void OnClanInvite(ClanInviteData invite)
	{
		Notify(StringTableBase<StringTable>.Instance.GetString("strClanInviteReceived").Replace("[CLANNAME]", invite.ClanName));
	}
}

// Tells of the friend requests received.
internal sealed class FriendNotificationsController : NotificationsControllerBase
{
	protected override void Subscribe()
	{
		events.Subscribe<FriendInviteReceivedEvent, FriendInviteData>(OnFriendInvite, null);
	}

	void OnFriendInvite(FriendInviteData invite)
	{
		Notify(StringTableBase<StringTable>.Instance.GetString("strFriendInviteReceived").Replace("[PLAYERNAME]", invite.Name));
	}
}
