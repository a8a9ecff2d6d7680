using Robocraft.GUI;
using UnityEngine;

namespace Mothership.GUI.Social
{
	internal enum NotificationsBoxType
	{
		Clan,
		Friend
	}

	// A box of notifications (clan or friend ones): a line for each, shown by its controller.
	internal sealed class NotificationsBoxView : MonoBehaviour
	{
		public NotificationsBoxType notificationsBoxType;
		public GenericListComponent notifications;
		public string viewName;
		NotificationsControllerBase controller;

		public void SetViewName(string name)
		{
			viewName = name;
		}

		public void InjectController(NotificationsControllerBase notificationsController)
		{
			controller = notificationsController;
		}
	}
}
