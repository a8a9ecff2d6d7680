using Mothership;
using Robocraft.GUI;
using Svelto.IoC;
using Svelto.ServiceLayer;

// The controller of the add-friend panel: Invite asks the social server to add the player whose name is typed as a friend,
// and a refusal is shown in the panel's error label; Close and Dismiss hide the panel.
internal sealed class AddFriendController
{
	public AddFriendView view;
	/// <summary>
	/// Null until the name field first changes, so an Invite before any typing sends null.
	/// </summary>
	string playerName;

	[Inject] internal FriendRequestFactory Requests { private get; set; }

	public void SetView(AddFriendView addFriendView)
	{
		view = addFriendView;
	}

	public void OnMessage(GenericComponentMessage message)
	{
		// Messages are told apart by their originator's name, which must match the names the
		// initializer gives the widgets.
		if (message.Message == MessageType.TextEntryChanged && message.Originator == StringLookup.Get(-1237765906))
			playerName = message.Data.UnpackData<string>();
		else if (message.Message == MessageType.ButtonClicked && message.Originator == StringLookup.Get(-1237765816))
			((IServiceRequestFactory)Requests).Create<AddFriendRequest, string>(playerName).SetAnswer(new ServiceAnswer<SelectionState2>(OnAnswer, behaviour => ShowError(behaviour.errorBody))).Execute();
		else if (message.Message == MessageType.ButtonClicked && (message.Originator == StringLookup.Get(-1237765779) || message.Originator == StringLookup.Get(-1237766001)))
			view.gameObject.SetActive(false);
	}

	void OnAnswer(SelectionState2 answer)
	{
		if (answer.Succeeded)
			view.DispatchGenericMessage(new GenericComponentMessage(MessageType.Hide, string.Empty, StringLookup.Get(-1237766109)));
		else
			ShowError(answer.FailureReason);
	}

	void ShowError(string error)
	{
		view.DispatchGenericMessage(new GenericComponentMessage(MessageType.SetData, string.Empty, StringLookup.Get(-1237766109), new DataContainer(error)));
		view.DispatchGenericMessage(new GenericComponentMessage(MessageType.Show, string.Empty, StringLookup.Get(-1237766109)));
	}
}
