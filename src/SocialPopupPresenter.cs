/*
 * Builds and drives the popup menu for one friend. OpenFriendMenu places the menu at the touch
 * point and runs a FriendsRequest. Its answer runs a FriendsListRequest, whose answer decides
 * which items to add. Clicks come back through OnComponentMessage, which either selects the friend
 * or stores a pendingAction behind a confirmation that ExecutePendingAction later runs through
 * RefreshFriendList. If either lookup fails, the menu gets only the final item.
 */
using System;
using System.Collections.Generic;
using Mothership;
using Robocraft.GUI;
using Svelto.IoC;
using Svelto.ServiceLayer;
using Svelto.SignalChain;
using UnityEngine;

internal sealed class SocialPopupPresenter : FriendsPopupBase
{
	private bool hasFetchResult;

	private Friend selectedFriend;

	private string pendingAction;

	private BubbleSignal<PopupSignalType> bubbleSignal;

	private FriendRequestFactory serviceFactory;

	private BusyService loading;

	private ICommandBuilder commandBuilder;

	private FriendScreenController friendScreen;

	/// <summary>
	/// Both tables are built on first use and shared by every instance; they map a message
	/// originator or pending action string to a case number.
	/// </summary>
	private static Dictionary<string, int> messageCases;

	private static Dictionary<string, int> pendingActionCases;

	public SocialPopupPresenter()
	{
	}

	[Inject] internal FriendRequestFactory ServiceFactory { private get { return serviceFactory; } set { serviceFactory = value; } }

	[Inject] internal BusyService Loading { private get { return loading; } set { loading = value; } }

	[Inject] internal ICommandBuilder CommandBuilder { private get { return commandBuilder; } set { commandBuilder = value; } }

	[Inject] internal FriendScreenController FriendScreen { private get { return friendScreen; } set { friendScreen = value; } }

	internal void OpenFriendMenu(Friend friend)
	{
		// The touch position divided by the screen size is clamped to 0 to 1 before conversion, so
		// a touch at (960, 540) on a 1920 by 1080 screen maps to viewport point (0.5, 0.5).
		Vector3 menuPosition = UICamera.currentCamera.ViewportToWorldPoint(new Vector3(Mathf.Clamp01(UICamera.currentTouch.pos.x / Screen.width), Mathf.Clamp01(UICamera.currentTouch.pos.y / Screen.height), 0f));
		SetPosition(menuPosition);
		selectedFriend = friend;
		ClearItems();
		Loading.Show(StringLookup.Get(-1237766693));
		((IServiceRequestFactory)ServiceFactory).Create<FriendsRequest>().SetAnswer(new ServiceAnswer<FriendsFetchResult>(new Action<FriendsFetchResult>(OnFriendsFetched), new Action<ServiceBehaviour>(OnFriendLookupFailed))).Execute();
	}

	internal override void OnViewAttached(GenericPopupMenuView view)
	{
		bubbleSignal = new BubbleSignal<PopupSignalType>(view.transform);
		base.OnViewAttached(view);
	}

	private void OnFriendLookupFailed(ServiceBehaviour behaviour)
	{
		Loading.Hide();
		AddItem(StringTableBase<StringTable>.Instance.GetString(StringLookup.Get(-1237771853)), StringLookup.Get(-1237771863));
		DisableShortcuts();
	}

	private void OnFriendsFetched(FriendsFetchResult result)
	{
		// Any non-null result sets hasFetchResult, which then suppresses the extra item in the
		// list answer.
		hasFetchResult = result != null;
		((IServiceRequestFactory)ServiceFactory).Create<FriendsListRequest>().SetAnswer(new ServiceAnswer<FriendListResponse>(new Action<FriendListResponse>((FriendListResponse response) =>
		{
			Loading.Hide();
			if (!hasFetchResult && selectedFriend.IsOnline)
			{
				// && binds tighter than ||, so the item is added when party size is 0 or less, or
				// when the friend is not in the party and inviting is allowed.
				if (response.GetPartySize() <= 0 || !response.IsInParty(selectedFriend.Name) && response.CanInvite())
				{
					AddItem(StringTableBase<StringTable>.Instance.GetString(StringLookup.Get(-1237766658)), StringLookup.Get(-1237766889));
				}
			}
			// This item is added whether or not the extra item was, and it uses the same lookup id
			// that OnComponentMessage maps to case 1.
			AddItem(StringTableBase<StringTable>.Instance.GetString(StringLookup.Get(-1237771853)), StringLookup.Get(-1237771863));
			DisableShortcuts();
		}), new Action<ServiceBehaviour>(OnFriendLookupFailed))).Execute();
	}

	internal override void OnComponentMessage(GenericComponentMessage message)
	{
		string originator = message.Originator;
		if (originator != null)
		{
			if (messageCases == null)
			{
				Dictionary<string, int> dictionary = new Dictionary<string, int>(4);
				dictionary.Add(StringLookup.Get(-1237766889), 0);
				dictionary.Add(StringLookup.Get(-1237771863), 1);
				dictionary.Add(StringLookup.Get(-1237766935), 2);
				dictionary.Add(StringLookup.Get(-1237767159), 3);
				messageCases = dictionary;
			}
			int caseIndex;
			if (messageCases.TryGetValue(originator, out caseIndex))
			{
				switch (caseIndex)
				{
				case 0:
					SelectFriend(selectedFriend);
					menuView.Hide();
					break;
				case 1:
					// Case 1 only stores the action and shows the confirmation. Case 2, confirm,
					// runs it, and case 3, cancel, clears it.
					pendingAction = StringLookup.Get(-1237771863);
					ShowConfirmation();
					break;
				case 2:
					HideConfirmation();
					menuView.Hide();
					ExecutePendingAction();
					break;
				case 3:
					HideConfirmation();
					menuView.Hide();
					pendingAction = string.Empty;
					break;
				}
			}
		}
	}

	private void ExecutePendingAction()
	{
		string value = pendingAction;
		if (value != null)
		{
			if (pendingActionCases == null)
			{
				Dictionary<string, int> dictionary = new Dictionary<string, int>(1);
				dictionary.Add(StringLookup.Get(-1237771863), 0);
				pendingActionCases = dictionary;
			}
			int caseIndex;
			// Only the one known action runs RefreshFriendList; an empty or unknown pendingAction
			// does nothing.
			if (pendingActionCases.TryGetValue(value, out caseIndex))
			{
				if (caseIndex == 0)
				{
					RefreshFriendList(selectedFriend);
				}
			}
		}
	}

	private void ShowConfirmation()
	{
		menuView.DispatchGenericMessage(new GenericComponentMessage(MessageType.Show, StringLookup.Get(-1237767128), StringLookup.Get(-1237767104)));
	}

	private void HideConfirmation()
	{
		menuView.DispatchGenericMessage(new GenericComponentMessage(MessageType.Hide, StringLookup.Get(-1237767128), StringLookup.Get(-1237767104)));
	}

	public void RefreshFriendList(Friend friend)
	{
		Loading.Show(StringLookup.Get(-1237766144));
		IServiceRequest request = ((IServiceRequestFactory)ServiceFactory).Create<FriendLookupRequest, string>(friend.Name).SetAnswer(new ServiceAnswer<IList<Friend>>(new Action<IList<Friend>>((IList<Friend> friends) =>
		{
			Loading.Hide();
			FriendScreen.ForwardSocialMessage(new SocialMessage(SocialMessageType.Refresh, string.Empty, friends));
		}), new Action<ServiceBehaviour>(OnRefreshFailed)));
		request.Execute();
		// The analytics event is logged once the request has been executed, whatever its outcome.
		AnalyticsEvents.LogInviteB();
	}

	private void SelectFriend(Friend friend)
	{
		bubbleSignal.TargetedDispatch<FriendSelectedEvent>(new FriendSelectedEvent(friend.Name));
	}

	private void OnRefreshFailed(ServiceBehaviour behaviour)
	{
		SocialErrorCode errorCode = (SocialErrorCode)behaviour.errorCode;
		// Unexpected errors get a no-op fallback action and the generic service error dialog; any
		// other code is shown with its enum name as the message.
		if (errorCode == SocialErrorCode.STR_SOCIAL_REASON_UNEXPECTED_ERROR)
		{
			behaviour.SetAlternativeBehaviour(delegate
			{
			}, StringTableBase<StringTable>.Instance.GetString(StringLookup.Get(-1237744788)));
			ErrorDialogueService.ShowServiceError(behaviour);
		}
		else
		{
			ConfirmationDialogData error = new ConfirmationDialogData(StringTableBase<StringTable>.Instance.GetString(StringLookup.Get(-1237771411)), errorCode.ToString());
			ErrorDialogueService.ShowError(error, null, true);
		}
	}
}
