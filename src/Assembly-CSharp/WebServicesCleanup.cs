// The social service layer's messages from the client to itself: a message goes to the observers of the handler bound
// under its key (EventHandlerBindings), if one is.
internal sealed class WebServicesCleanup
{
	static readonly WebServicesCleanup instance = new WebServicesCleanup();

	public static WebServicesCleanup GetInstance()
	{
		return instance;
	}

	public void DispatchMessage<TKey, T>(T message)
	{
		// A handler bound under the key for another message type counts as none, so the message is
		// dropped instead of throwing.
		WeakActionPublisher<T> handler = EventHandlerBindings.Bound(typeof(TKey)) as WeakActionPublisher<T>;
		if (handler != null)
			handler.Broadcast(message);
	}

	// Drops the error dialogues still waiting for a dialogue to show in.
	public static void ClearQueue()
	{
		ErrorDialogueService.ResetPendingActions();
	}
}
