using ExitGames.Client.Photon;

// A handler of Photon events: the event dispatcher of its client calls it with every event of its code.
internal interface IBattleEventHandler
{
	/// <summary>
	/// The code returned decides which Photon events reach HandleEvent.
	/// </summary>
	int GetHandledEventCode();

	void HandleEvent(EventData eventData);
}

// The interfaces event handlers are known by.
internal interface IEventHandler<T> { }
internal interface IObservableEventHandler<T1, T2> { }
internal interface ISubmissionEngine<T1, T2> { }
internal interface IInternalSocialEventsEngines { }
internal interface ISocialEventHandler { }
internal interface IEventMarker { }
internal interface FriendInviteReceivedEvent { }
internal interface ILobbyEventHandler { }
internal interface IRegisterable { }
internal interface IInternalSinglePlayerEventsEngine { }
internal interface IEventTarget { }
