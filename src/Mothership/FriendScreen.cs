using System.Collections.Generic;
using Robocraft.GUI;
using UnityEngine;

namespace Mothership
{
	// The friend screen: its main panel (shown or hidden), full or compact; the social messages it gets go to its
	// controller, the ones it sends go down to the friend list it shows or up to the screens around it.
	internal sealed class FriendScreen : GenericViewBase, IAnchorUISource
	{
		public GameObject mainPanel;
		public GameObject fullContent;
		public GenericListComponent friendsList;
		public int screenSizeSwitchHeight = 600;
		FriendScreenController controller;

		public void InjectController(FriendScreenController friendScreenController)
		{
			controller = friendScreenController;
		}

		public bool IsActive()
		{
			return mainPanel.activeSelf;
		}

		public void ShowMainPanel()
		{
			mainPanel.SetActive(true);
		}

		public void HideMainPanel()
		{
			mainPanel.SetActive(false);
		}

		public void Minimize()
		{
			fullContent.SetActive(false);
		}

		public void Maximize()
		{
			fullContent.SetActive(true);
		}

		// A refresh with the friends found shows them in the friend list.
		public void SendFriendMessage(SocialMessage message)
		{
			IList<Friend> friends = message.extraData as IList<Friend>;
			if (message.messageDispatched == SocialMessageType.Refresh && friends != null)
				friendsList.SetItems(System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(friends, friend => friend.Name)));
		}

		protected override void OnMessage(object message)
		{
			if (message is SocialMessage)
				controller.OnSocialMessage((SocialMessage)message);
			else if (message is GenericComponentMessage)
				controller.OnGuiMessage((GenericComponentMessage)message);
		}
	}
}
