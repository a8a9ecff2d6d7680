using Mothership;
using Robocraft.GUI;
using UnityEngine;

// Base of the social screens' popup menus: the menu view, where it opens, its items, showing and hiding it. While it is
// shown a click outside it closes it, and so does the social screen closing.
internal abstract class FriendsPopupBase
{
	protected GenericPopupMenuView menuView;

	internal virtual void OnViewAttached(GenericPopupMenuView view)
	{
		menuView = view;
	}

	internal abstract void OnComponentMessage(GenericComponentMessage message);

	internal virtual void OnMessage(object data)
	{
		SocialMessage social = data as SocialMessage;
		// Any other message, or one that is not a SocialMessage, is ignored.
		if (social != null && social.messageDispatched == SocialMessageType.CloseSocialScreens)
			OnHide();
	}

	protected void SetPosition(Vector3 position)
	{
		// Sets the world position of the menu's transform.
		menuView.transform.position = position;
	}

	protected void ClearItems()
	{
		menuView.ClearItems();
	}

	protected void AddItem(string label, string id)
	{
		menuView.AddItem(label, id);
	}

	// Opens the menu, which takes the input while it is shown.
	protected virtual void DisableShortcuts()
	{
		menuView.Show();
	}

	public virtual void OnHide()
	{
		menuView.Hide();
	}

	internal virtual void CheckCloseInput()
	{
		// Checked on the frame the left button goes down. A press with nothing hovered, or on an
		// object outside the menu's transform tree, closes the menu. Must be called every frame
		// while the menu is shown.
		if (Input.GetMouseButtonDown(0) && (UICamera.hoveredObject == null || !TransformUtility.Contains(menuView.transform, UICamera.hoveredObject.transform)))
			OnHide();
	}
}
