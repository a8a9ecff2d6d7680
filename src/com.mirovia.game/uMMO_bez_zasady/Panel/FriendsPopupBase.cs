using Mothership;
using Robocraft.GUI;
using UnityEngine;

// Base of the social screens' popup menus: the menu view, where it opens, its items, showing and hiding it. While it is
// shown a click outside it closes it, and so does the social screen closing.
internal abstract class FriendsPopupBase
{
	protected GenericPopupMenuView uwn;

	internal virtual void OnViewAttached(GenericPopupMenuView view)
	{
		uwn = view;
	}

	internal abstract void OnComponentMessage(GenericComponentMessage message);

	internal virtual void OnMessage(object data)
	{
		SocialMessage social = data as SocialMessage;
		if (social != null && social.messageDispatched == SocialMessageType.CloseSocialScreens)
			OnHide();
	}

	protected void uwr(Vector3 position)
	{
		uwn.transform.position = position;
	}

	protected void uws()
	{
		uwn.ClearItems();
	}

	protected void uwt(string label, string id)
	{
		uwn.AddItem(label, id);
	}

	// Opens the menu, which takes the input while it is shown.
	protected virtual void DisableShortcuts()
	{
		uwn.Show();
	}

	public virtual void OnHide()
	{
		uwn.Hide();
	}

	internal virtual void __n3238215a2babb5d4943ebfdd()
	{
		if (Input.GetMouseButtonDown(0) && (UICamera.hoveredObject == null || !TransformUtility.Contains(uwn.transform, UICamera.hoveredObject.transform)))
			OnHide();
	}
}
