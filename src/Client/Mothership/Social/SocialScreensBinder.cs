using Svelto.IoC;
using UnityEngine;

// Joins the views of a built social GUI prefab (party bar and slots, chat channel filter, ...) to their controllers,
// made and injected through the container.
internal sealed class SocialScreensBinder : IGameObjectReceiver
{
	[Inject] internal IContainer Container { private get; set; }
	[Inject] internal ChatChannelList ChatChannels { private get; set; }

	public void SetGameObject(GameObject gameObject)
	{
		foreach (PartyGUIView view in gameObject.GetComponentsInChildren<PartyGUIView>(true))
		{
			PartyPresenter presenter = Container.Inject(new PartyPresenter());
			presenter.SetView(view);
			view.InjectController(presenter);
		}
		foreach (PartyIconView view in gameObject.GetComponentsInChildren<PartyIconView>(true))
			view.SetPresenter(Container.Inject(new PartyIconMediator()));
		foreach (ChatFilterView view in gameObject.GetComponentsInChildren<ChatFilterView>(true))
		{
			ChatFilterPopupController controller = new ChatFilterPopupController();
			controller.SetView(view);
			controller.SetChannelList(ChatChannels);
			view.InjectController(controller);
			ChatChannels.StartService(() => view.Dispatch(TypedValue.ViewEventType.ChannelsUpdated, null), ErrorDialogueService.ShowServiceError);
		}
	}
}
