using System;
using ExitGames.Client.Photon;
using SocialServiceLayer.Photon;

// The keys the clan screen subscribes to the social server's clan and friend-list events by.
internal interface ClanMembersUpdatedEvent { }
internal interface ClanLeftEvent { }
internal interface ClanInviteReceivedEvent { }
internal interface FriendListUpdatedEvent { }
internal interface ClanMemberLeftEvent { }
internal interface ClanMemberJoinedEvent { }

// An invitation to join a clan.
internal sealed class ClanInviteData
{
	public readonly string ClanName;

	public ClanInviteData(string clanName)
	{
		ClanName = clanName;
	}
}

// The clan's members changed (the members as in a clan's data; the order asked for in parameters 40 and 41).
internal sealed class ClanMembersUpdatedHandler : PhotonEventHandlerBase<ClanMember[], PlayerFilterCriteria>
{
	public override SocialEventCode GetEventCode()
	{
		return SocialEventCode.ClanMembersUpdated;
	}

	protected override void HandleEvent(EventData eventData)
	{
		// Observers get the parsed members together with the filter read from parameters 40 and
		// 41; the third filter value is always null here.
		NotifyObservers(ClanDataSnapshot.ParseMembers(eventData.Parameters), new PlayerFilterCriteria((string)eventData[40], (bool?)eventData[41], null));
	}
}

// A member joined or left the clan: the members after it (kept in FriendsList), and the one named in parameter 1 (none
// when it left).
internal abstract class ClanMemberChangeHandler : PhotonEventHandlerBase<ClanMember[], ClanMember>
{
	protected override void HandleEvent(EventData eventData)
	{
		ClanMember[] members = ClanDataSnapshot.ParseMembers(eventData.Parameters);
		// The members are stored in FriendsList before observers run, so an observer that reads
		// FriendsList already sees the new list.
		FriendsList.SetMembers(members);
		// Array.Find yields null when no member carries the name in parameter 1, and observers
		// receive that null.
		NotifyObservers(members, Array.Find(members, member => member.Name == (string)eventData[1]));
	}
}

internal sealed class ClanMemberJoinedHandler : ClanMemberChangeHandler
{
	public override SocialEventCode GetEventCode()
	{
		return SocialEventCode.ClanMemberJoined;
	}
}

internal sealed class ClanMemberLeftHandler : ClanMemberChangeHandler
{
	public override SocialEventCode GetEventCode()
	{
		return SocialEventCode.ClanMemberLeft;
	}
}

// The player is no longer in a clan.
internal sealed class ClanLeftHandler : PhotonEventPublisher<Action>
{
	public override int GetHandledEventCode()
	{
		return (int)SocialEventCode.ClanLeft;
	}

	protected override void HandleEvent(EventData eventData)
	{
		// The event's parameters are not read. Every observer is called with no arguments.
		foreach (Action observer in GetObservers())
			observer();
	}
}

// The player was invited to the clan named in parameter 31.
internal sealed class ClanInviteReceivedHandler : EventHandlerBase<ClanInviteData>
{
	public override SocialEventCode GetEventCode()
	{
		return SocialEventCode.ClanInviteReceived;
	}

	protected override void HandleEvent(EventData eventData)
	{
		// Parameter 31 is cast to string, so a value of any other type throws here.
		Broadcast(new ClanInviteData((string)eventData[31]));
	}
}

// The clan and friend-list event handlers, bound under the clan screen's keys and handed to the social events' dispatcher;
// and the publisher of the changed party to the GUI (GUIMessages).
internal sealed class ClanEventBindings : EventHandlerBindings
{
	public ClanEventBindings(PhotonEventDispatcher dispatcher)
	{
		Bind<ClanMembersUpdatedEvent, ClanMembersUpdatedHandler>();
		Bind<ClanLeftEvent, ClanLeftHandler>();
		Bind<ClanInviteReceivedEvent, ClanInviteReceivedHandler>();
		Bind<FriendListUpdatedEvent, FriendListUpdatedHandler>();
		Bind<ClanMemberLeftEvent, ClanMemberLeftHandler>();
		Bind<ClanMemberJoinedEvent, ClanMemberJoinedHandler>();
		Bind<GUIMessages, FriendListUpdatedHandler>();
		// Only the six event keys are added to the dispatcher. GUIMessages is bound above but gets
		// no social events through this loop.
		foreach (Type key in new[] { typeof(ClanMembersUpdatedEvent), typeof(ClanLeftEvent), typeof(ClanInviteReceivedEvent), typeof(FriendListUpdatedEvent), typeof(ClanMemberLeftEvent), typeof(ClanMemberJoinedEvent) })
		{
			// Every handler bound under these keys must implement IBattleEventHandler, or this
			// cast throws while the bindings are built.
			IBattleEventHandler handler = (IBattleEventHandler)Bound(key);
			// Photon event codes are bytes, so a handled code must lie in 0 to 255 to keep its
			// value.
			dispatcher.Add((byte)handler.GetHandledEventCode(), handler.HandleEvent);
		}
	}
}
