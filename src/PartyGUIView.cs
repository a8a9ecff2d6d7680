using Robocraft.GUI;
using Svelto.SignalChain;

// The party bar: its slots, menus and invite popup send their signals up to it, and it hands them to its controller.
internal sealed class PartyGUIView : GenericViewBase
{
	PartyPresenter controller;

	public void InjectController(PartyPresenter partyPresenter)
	{
		controller = partyPresenter;
	}

	public void BroadcastDown(object message)
	{
		// Sends the message to every component under the bar, down to the slots and popups.
		new SignalChain(transform).DeepBroadcast(message);
	}

	protected override void OnMessage(object message)
	{
		// Needs InjectController first, or the controller is null here.
		controller.OnMessage(message);
	}
}
