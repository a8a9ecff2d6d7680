using UnityEngine;

// The chat's channel filter: a popup list of the player's channels. Its events go to its controller, and choosing an item
// in the list tells the controller.
internal sealed class ChatFilterView : MonoBehaviour
{
	public UIPopupList popupList;
	ChatFilterPopupController controller;

	public void InjectController(ChatFilterPopupController chatFilterPopupController)
	{
		controller = chatFilterPopupController;
		popupList.onChange.Add(new EventDelegate(controller.OnPopupSelectionChanged));
	}

	public void Dispatch(TypedValue.ViewEventType kind, object value)
	{
		controller.HandleEvent(new TypedValue(kind, value));
	}
}
