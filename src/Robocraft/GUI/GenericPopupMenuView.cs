using UnityEngine;

namespace Robocraft.GUI
{
	internal enum PopupMenuType
	{
		Clan,
		Friend,
		Party
	}

	// A popup menu of the social screens: items made from an item template (a button with a label), its controller told of
	// every message for it and of each frame it is shown.
	internal sealed class GenericPopupMenuView : GenericViewBase
	{
		public PopupMenuType popupMenuType;
		public GameObject itemTemplate;
		FriendsPopupBase controller;
		readonly System.Collections.Generic.List<GameObject> items = new System.Collections.Generic.List<GameObject>();

		public void InjectController(FriendsPopupBase popupController)
		{
			controller = popupController;
		}

		public void AddItem(string label, string id)
		{
			// The copy sits beside the template under its parent and keeps local layout. The
			// template is left as it is and may stay inactive.
			GameObject item = Instantiate(itemTemplate);
			item.transform.SetParent(itemTemplate.transform.parent, false);
			item.SetActive(true);
			item.GetComponentInChildren<UILabel>(true).text = label;
			GuiComponentLogic logic = new GuiComponentFactory().Build(GUIComponentType.Button, null, item, false).logic;
			logic.SetName(id);
			logic.Initialize();
			items.Add(item);
		}

		public void ClearItems()
		{
			foreach (GameObject item in items)
			{
				// Detached first because Destroy only takes effect at frame end; this way the
				// layout stops counting the item at once.
				item.transform.SetParent(null, false);
				Destroy(item);
			}
			items.Clear();
		}

		public void Show()
		{
			gameObject.SetActive(true);
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}

		void Update()
		{
			// Runs each frame only while the menu is active. The controller must be injected
			// before it is shown.
			controller.CheckCloseInput();
		}

		protected override void OnMessage(object message)
		{
			if (message is GenericComponentMessage)
				controller.OnComponentMessage((GenericComponentMessage)message);
			else
				controller.OnMessage(message);
		}
	}
}
