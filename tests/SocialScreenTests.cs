/*
 * Drives the social screens of a loaded main scene through their UI and checks what they show and
 * what they send. Two server stubs sit around them: handlers registered on the "webservices" stub
 * with ws.On answer outgoing requests by operation code, and Push feeds events into the "social"
 * stub and then runs a frame. Tests build their objects from the composition root's container,
 * which MainContextFixture shares across the class, so the constructor clears recorded requests
 * and resets the user name first. The last class instead loads a fresh main scene and follows the
 * start-up sequence to the clan season reward screen.
 */
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using GameServer;
using Mothership;
using Mothership.GUI.Party;
using Mothership.GUI.Social;
using Robocraft.GUI;
using SocialServiceLayer;
using UnityEngine;
using Xunit;

public class SocialScreenTests : IClassFixture<MainContextFixture>
{
	readonly MainCompositionRoot root;
	readonly Server ws = Server.Get("webservices");

	public SocialScreenTests(MainContextFixture fixture)
	{
		root = fixture.root;
		// The fixture, and with it this server stub, is shared by every test in the class, so
		// recorded requests are cleared here. Tests that read ws.Received[0] rely on it holding
		// only their own requests.
		ws.Received.Clear();
		// The local player is "Me". This is why the party and clan data built below list "Me"
		// beside the members the screens are expected to show.
		Authentication.User.Instance().Username = "Me";
	}

	T Get<T>() { return root.container.Build<T>(); }

	/// <summary>
	/// Finds the first component of type T under the scene's UnityContext, searching inactive
	/// objects too, so views can be found before they are shown.
	/// </summary>
	T Scene<T>() { return Get<Svelto.Context.UnityContext>().GetComponentInChildren<T>(true); }

	static string[] Rows(GenericListComponent list)
	{
		return Array.ConvertAll(Array.FindAll(list.GetComponentsInChildren<UILabel>(true), l => l.gameObject.activeSelf), l => l.text);
	}

	YourClanView ClanView() { return Scene<YourClanView>(); }

	static Dictionary<byte, object> Clan(string name, params (string name, ClanRole role, bool online)[] members)
	{
		// Key 31 carries the name. Keys 35, 36 and 39 carry one entry per member in member order:
		// the name, the role as an int and the online flag. Keys 37 and 38 are zero-filled and
		// false-filled arrays of the same length.
		return new Dictionary<byte, object> { { 31, name }, { 32, "" }, { 34, (int)ClanType.Open }, { 35, Array.ConvertAll(members, m => m.name) },
			{ 36, Array.ConvertAll(members, m => (int)m.role) }, { 37, new int[members.Length] }, { 38, new bool[members.Length] }, { 39, Array.ConvertAll(members, m => m.online) } };
	}

	static OperationResponse Answer(Dictionary<byte, object> parameters) { return new OperationResponse { Parameters = parameters }; }

	static Dictionary<byte, object> Friends(params string[] party)
	{
		// Key 5 holds the party's names and key 6 a zeroed int array of equal length, while keys 2
		// and 4 are empty. Friends() gives an empty party, and a test may overwrite key 6
		// afterwards.
		return new Dictionary<byte, object> { { 2, new string[0] }, { 4, new string[0] }, { 5, party }, { 6, new int[party.Length] } };
	}

	/// <summary>
	/// Reports the child's own active flag. transform.Find returns null for a missing name, so a
	/// wrong name throws here instead of returning false.
	/// </summary>
	bool Shown(string name) { return ClanView().transform.Find(name).gameObject.activeSelf; }

	static void Push(byte code, Dictionary<byte, object> parameters)
	{
		Server.Get("social").Push(new EventData { Code = code, Parameters = parameters });
		// One frame runs after each push, so callers can assert on the event's effect straight
		// away without running frames themselves.
		EngineHost.RunFrame();
	}

	static OperationResponse Reply(params (byte key, object value)[] parameters)
	{
		// Unlike Answer, this sets the parameters one by one from (key, value) pairs. Reply() with
		// no pairs gives a response with no parameters set.
		var response = new OperationResponse();
		foreach (var p in parameters) response.Parameters[p.key] = p.value;
		return response;
	}

	[Fact]
	public void LeaveClanConfirmationShowsOnTheClansMessageAndHidesOnItsAnswer()
	{
		// The dialog is looked up once, while it may still be inactive, so the same object can be
		// checked after each click.
		GameObject dialog = ClanView().transform.Find("ConfirmationDialog").gameObject;
		// Clicking the object named CreateClanButton is what opens the confirmation dialog here,
		// and its cancel button hides it again.
		UICamera.Click(ClanView().transform.Find("CreateClanButton").gameObject);
		Assert.True(dialog.activeSelf);
		UICamera.Click(dialog.transform.Find("CancelLeaveClanButton").gameObject);
		Assert.False(dialog.activeSelf);
	}

	[Fact]
	public void ClanDescriptionFieldIsJoinedToAnInjectedController()
	{
		var view = Scene<Mothership.GUI.Clan.EditableTextFieldView>();
		// The view and its injected controller must refer to each other: the controller's view
		// field points back to this same instance.
		Assert.Same(view, view.controller.view);
	}

	[Fact]
	public void AddFriendPanelInvitesTheTypedNameShowsARefusalAndCloses()
	{
		var view = Scene<AddFriendView>();
		GameObject error = view.transform.Find("ErrorLabel").gameObject;
		Assert.False(error.activeSelf);
		// The reply carries key 149 false and, at key 7, a text built from the request's parameter
		// 1. The label can only read "Zed is not a player" if the typed name was sent and the
		// reply's text was shown.
		ws.On(167, r => Reply((149, false), (7, r.Parameters[1] + " is not a player")));
		view.transform.Find("PlayerNameInput").GetComponent<UIInput>().value = "Zed";
		UICamera.Click(view.transform.Find("InviteFriendButton").gameObject);
		// Three frames give the request and its reply time to be handled before the checks.
		EngineHost.RunFrames(3);
		Assert.Equal("Zed", ws.Received.Find(r => r.OperationCode == 167).Parameters[1]);
		Assert.Equal((true, "Zed is not a player"), (error.activeSelf, error.GetComponent<UILabel>().text));
		UICamera.Click(view.transform.Find("DismissButton").gameObject);
		Assert.False(view.gameObject.activeSelf);
		// The shared scene would keep this view closed after the dismissal, so it is switched back
		// on for the tests that follow.
		view.gameObject.SetActive(true);
	}

	[Fact]
	public void BattleChatModeJoinsAndLeavesTheBattlesChannel()
	{
		// Both codes get empty replies, so joining and leaving the channel can each complete.
		ws.On(174, r => Reply());
		ws.On(175, r => Reply());
		Battle.Enter((7, 0));
		var mode = Get<BattleModeEntry>();
		var channels = Get<ChatChannelList>();
		// Taking the count before activation lets the test check that deactivation removes exactly
		// the channel that activation added.
		int before = channels.GetChannelCount();
		mode.OnActivate();
		EngineHost.RunFrames(3);
		// Received was cleared in the constructor, so index 0 is the join request, with channel
		// name "1" at key 1 and the battle privacy at key 2. Index 1 is later the leave request
		// with code 175.
		Assert.Equal(("1", (int)ChannelPrivacy.Battle), ((string)ws.Received[0].Parameters[1], (int)ws.Received[0].Parameters[2]));
		Assert.Equal("1", channels.GetChannel<ChannelInfo>(channels.GetChannelCount() - 1).GetName());
		mode.OnDeactivate();
		EngineHost.RunFrames(3);
		Assert.Equal(175, ws.Received[1].OperationCode);
		Assert.Equal(before, channels.GetChannelCount());
	}

	// The scene's party bar slot (index 1), once the social server has told of the party.
	PartyIconView PartySlot(out GameObject bar, Dictionary<byte, object> party)
	{
		// Party data arrives as event 25 here and in the clan and game-mode tests. Push has
		// already run a frame, so the slot is updated before it is looked up.
		Push(25, party);
		var slot = Scene<PartyIconView>();
		// The slot's parent is the party bar, which the invite test searches for its invite view.
		bar = slot.transform.parent.gameObject;
		return slot;
	}

	GenericPopupMenuView Popup(PopupMenuType type)
	{
		return Array.Find(Get<Svelto.Context.UnityContext>().GetComponentsInChildren<GenericPopupMenuView>(true), p => p.popupMenuType == type);
	}

	static string[] Items(GenericPopupMenuView popup)
	{
		return Array.ConvertAll(popup.GetComponentsInChildren<UILabel>(), item => item.text);
	}

	[Fact]
	public void PartySlotShowsItsMemberAndItsStateAndClearsWhenTheMemberLeaves()
	{
		// With "Me", Ann and Bob in the party, the slot shows Ann, because the local player takes
		// no slot.
		var slot = PartySlot(out _, Friends("Me", "Ann", "Bob"));
		Assert.Equal("Ann", slot.PlayerName);
		Assert.Same(Get<IAvatarService>().GetMaps().GetTexture(0), slot.PlayerAvatar.mainTexture);
		// Five flags are checked in one tuple: avatar shown, plus button hidden, pending icon
		// shown, ready icon hidden and leader icon hidden.
		Assert.Equal((true, false, true, false, false), (slot.PlayerAvatar.gameObject.activeSelf, slot.PlusButton.activeSelf, slot.PendingIcon.activeSelf, slot.ReadyIcon.activeSelf, slot.LeaderIcon.activeSelf));
		// A state event for Ann with InQueue swaps her pending icon for the ready icon.
		Push(4, new Dictionary<byte, object> { { 1, "Ann" }, { 3, (int)PartyStatus.PlatoonMemberState.InQueue } });
		Assert.Equal((false, true), (slot.PendingIcon.activeSelf, slot.ReadyIcon.activeSelf));
		// Removing Ann moves Bob into the slot. Removing Bob then empties it: the name is blank,
		// the avatar is hidden and the plus button is back.
		Push(3, new Dictionary<byte, object> { { 1, "Ann" } });
		Assert.Equal("Bob", slot.PlayerName);
		Push(3, new Dictionary<byte, object> { { 1, "Bob" } });
		Assert.Equal(("", false, true), (slot.PlayerName, slot.PlayerAvatar.gameObject.activeSelf, slot.PlusButton.activeSelf));
	}

	[Fact]
	public void PartyLeaderRightClickingAMemberGetsTheMenuAndRemovesTheMember()
	{
		// An empty parameter set counts as success for code 177, which both the party menu and the
		// clan menu use to send their chosen action.
		ws.On(177, r => Answer(new Dictionary<byte, object>()));
		var party = Friends("Me", "Ann");
		// Replaces the zeroed per-member ints from Friends with 1 for both members.
		party[6] = new[] { 1, 1 };
		var slot = PartySlot(out _, party);
		var popup = Popup(PopupMenuType.Party);
		Assert.False(popup.gameObject.activeSelf);
		UICamera.Click(slot.gameObject, -2);
		// Only one entry is active in the menu, and Items skips inactive labels.
		Assert.Equal(new[] { "Remove from party" }, Items(popup));
		// Keyboard shortcuts are switched off entirely while the menu is open.
		Assert.Equal(ShortCutMode.NoKeyboardInputAllowed, root.screens.GetShortCutMode());
		UICamera.Click(popup.transform.Find("PartyRemove").gameObject);
		// The request names the member at key 1 and the chosen entry's object name at key 2.
		Assert.Equal(("Ann", "PartyRemove"), (ws.Received[0].Parameters[1], ws.Received[0].Parameters[2]));
		Assert.False(popup.gameObject.activeSelf);
	}

	[Fact]
	public void PartyInvitePopupSendsTheNameShowsARefusalAndClosesOnSuccess()
	{
		// With an empty party, clicking the slot opens the invite view held in the same bar.
		var slot = PartySlot(out GameObject bar, Friends());
		var view = bar.GetComponentInChildren<InvitePlayerToPartyGuiView>(true);
		var go = view.gameObject;
		var input = go.transform.Find("PlayerNameInput").gameObject;
		UICamera.Click(slot.gameObject);
		EngineHost.RunFrames(3);
		Assert.True(go.activeSelf);
		// This reply fails with ReturnCode 1. The label then shows a fixed text, not the reply's
		// DebugMessage.
		ws.On(177, r => new OperationResponse { ReturnCode = 1, DebugMessage = "offline" });
		input.GetComponent<UIInput>().value = "Cid";
		// Submitting the input sends the invite, just as the send button does later.
		input.GetComponent<UIInput>().Submit();
		EngineHost.RunFrames(3);
		Assert.Equal(("Cid", "PartyInvite"), (ws.Received[0].Parameters[1], ws.Received[0].Parameters[2]));
		Assert.Equal((true, "The social server could not do that"), (view.errorLabel.gameObject.activeSelf, view.errorLabel.text));
		// With a successful handler swapped in, the second send closes the invite view.
		ws.On(177, r => Answer(new Dictionary<byte, object>()));
		UICamera.Click(go.transform.Find("SendInviteButton").gameObject);
		EngineHost.RunFrames(3);
		Assert.False(go.activeSelf);
	}

	[Fact]
	public void OwnClanShowsItsMembersAndTheButtonsOfThePlayersRole()
	{
		// Ann leads and "Me" is an officer. Code 164 returns an empty party, so the friend list
		// request also completes.
		ws.On(179, r => Answer(Clan("Bolts", ("Ann", ClanRole.Leader, true), ("Me", ClanRole.Officer, true))));
		ws.On(164, r => Answer(Friends()));
		var view = ClanView();
		Get<MessageBus>().Publish(new SocialMessage(SocialMessageType.ConfigureYourClanData, "", null));
		// Five frames allow both requests started by the configure message to be answered.
		EngineHost.RunFrames(5);
		// For an officer, LeaveClanButton and ButtonSendRequest are hidden and ButtonLeaveClan is
		// shown. After "Me" drops to member and a Refresh reloads the clan, the first two buttons
		// swap states.
		Assert.Equal((false, true, false), (Shown("LeaveClanButton"), Shown("ButtonLeaveClan"), Shown("ButtonSendRequest")));
		Assert.Equal(new[] { "Ann", "Me" }, Rows(view.membersList));
		ws.On(179, r => Answer(Clan("Bolts", ("Ann", ClanRole.Leader, true), ("Me", ClanRole.Member, true))));
		Get<MessageBus>().Publish(new SocialMessage(SocialMessageType.Refresh, "", null));
		EngineHost.RunFrames(3);
		Assert.Equal((true, false), (Shown("LeaveClanButton"), Shown("ButtonLeaveClan")));
	}

	[Fact]
	public void AcceptedClanInviteJoinsTheClanAndLeavingItResetsTheChat()
	{
		// Every reply is set up in advance: 161 returns the clan without "Me", 162 and 179 return
		// it with "Me" added, and 163 returns an empty success.
		ws.On(161, r => Answer(Clan("Bolts", ("Ann", ClanRole.Leader, true))));
		ws.On(162, r => Answer(Clan("Bolts", ("Ann", ClanRole.Leader, true), ("Me", ClanRole.Member, true))));
		ws.On(179, r => Answer(Clan("Bolts", ("Ann", ClanRole.Leader, true), ("Me", ClanRole.Member, true))));
		ws.On(163, r => Answer(new Dictionary<byte, object>()));
		ClanView();
		// Here the configure message carries the clan name "Bolts". The view then offers
		// ButtonSendRequest, whose click sends that name with code 162.
		Get<MessageBus>().Publish(new SocialMessage(SocialMessageType.ConfigureYourClanData, "Bolts", null));
		EngineHost.RunFrames(3);
		UICamera.Click(ClanView().transform.Find("ButtonSendRequest").gameObject);
		EngineHost.RunFrames(3);
		Assert.Equal("Bolts", ws.Received.Find(r => r.OperationCode == 162).Parameters[1]);
		Assert.Equal((true, false), (Shown("LeaveClanButton"), Shown("ButtonSendRequest")));
		// A chat line is added first, so the empty log at the end shows that leaving the clan
		// cleared it.
		Get<ChatLog>().AddMessage("hello");
		// As in the first test, CreateClanButton opens the leave confirmation, and confirming it
		// sends code 163.
		UICamera.Click(ClanView().transform.Find("CreateClanButton").gameObject);
		UICamera.Click(ClanView().transform.Find("ConfirmationDialog/ConfirmLeaveClanButton").gameObject);
		EngineHost.RunFrames(3);
		Assert.Contains(ws.Received, r => r.OperationCode == 163);
		Assert.Empty(Get<ChatLog>().messages);
	}

	[Fact]
	public void ClanScreenFollowsTheFriendListAndMembersJoining()
	{
		ws.On(179, r => Answer(Clan("Bolts", ("Ann", ClanRole.Leader, true), ("Me", ClanRole.Member, true))));
		ws.On(164, r => Answer(Friends()));
		var view = ClanView();
		Get<MessageBus>().Publish(new SocialMessage(SocialMessageType.ConfigureYourClanData, "", null));
		EngineHost.RunFrames(5);
		// Ann joining the party disables her row's invite button, and an empty party enables it
		// again.
		Push(25, Friends("Me", "Ann"));
		UIButton invite = view.membersList.transform.Find("Ann/InviteToParty").GetComponent<UIButton>();
		Assert.False(invite.isEnabled);
		Push(25, Friends());
		Assert.True(invite.isEnabled);
		var joined = Clan("Bolts", ("Ann", ClanRole.Leader, true), ("Me", ClanRole.Member, true), ("Cid", ClanRole.Member, false));
		// Key 1 is added to the clan data and set to the joining member's name. The pushed event
		// then posts ClanMemberJoined through Fabric's EventManager.
		joined[1] = "Cid";
		Push(24, joined);
		Assert.Contains(Fabric.EventManager.Instance.Posted, e => e.name == "ClanMemberJoined");
	}

	[Fact]
	public void ClanMemberMenuOffersWhatTheLeaderMayDoAndSendsTheChoice()
	{
		// "Me" leads and Bob is a plain member, which decides the menu's first entry.
		ws.On(179, r => Answer(Clan("Bolts", ("Me", ClanRole.Leader, true), ("Bob", ClanRole.Member, true))));
		ws.On(177, r => Answer(new Dictionary<byte, object>()));
		var view = ClanView();
		var popup = Popup(PopupMenuType.Clan);
		Get<MessageBus>().Publish(new SocialMessage(SocialMessageType.ConfigureYourClanData, "", null));
		EngineHost.RunFrames(5);
		UICamera.Click(view.membersList.transform.Find("Bob/MemberActions").gameObject);
		Assert.Equal(new[] { "Promote to officer", "Remove from the clan", "Invite to party" }, Items(popup));
		UICamera.Click(popup.transform.Find("ClanKick").gameObject);
		EngineHost.RunFrames(3);
		// The request is found by its code because the request that loaded the clan is recorded
		// too.
		OperationRequest sent = ws.Received.Find(r => r.OperationCode == 177);
		Assert.Equal(("Bob", "ClanKick"), (sent.Parameters[1], sent.Parameters[2]));
		Assert.False(popup.gameObject.activeSelf);
		// Event 20 with Bob now an officer updates his row, so the menu offers demotion instead of
		// promotion.
		Push(20, Clan("Bolts", ("Me", ClanRole.Leader, true), ("Bob", ClanRole.Officer, true)));
		UICamera.Click(view.membersList.transform.Find("Bob/MemberActions").gameObject);
		Assert.Equal(new[] { "Demote to member", "Remove from the clan", "Invite to party" }, Items(popup));
	}

	[Fact]
	public void RemovingAMemberOfTheLoadedClanAnswersTheOthers()
	{
		// Cid is offline yet still listed. After Bob is removed, the answer gives Ann and Cid in
		// clan order.
		ws.On(179, r => Answer(Clan("Bolts", ("Ann", ClanRole.Leader, true), ("Bob", ClanRole.Member, true), ("Cid", ClanRole.Member, false))));
		ws.On(41, r => Answer(new Dictionary<byte, object>()));
		ClanView();
		Get<MessageBus>().Publish(new SocialMessage(SocialMessageType.ConfigureYourClanData, "", null));
		EngineHost.RunFrames(5);
		ClanMember[] left = null;
		// Nothing in the fragment removes a member (operation 41); the test asks as the clan screen would.
		Get<Svelto.ServiceLayer.IServiceRequestFactory>().Create<IMemberRequest, string>("Bob").SetAnswer(new Svelto.ServiceLayer.ServiceAnswer<ClanMember[]>(m => left = m)).Execute();
		EngineHost.RunFrames(3);
		Assert.Equal(new[] { "Ann", "Cid" }, Array.ConvertAll(left, m => m.Name));
	}

	[Fact]
	public void GameModesOpenFromLevelFiveOutsideAPlatoon()
	{
		// With "Me" and Ann in a party, game modes stay locked although key 2 of the 178 reply is
		// 5. Pushing an empty party later makes them available.
		ws.On(164, r => Answer(Friends("Me", "Ann")));
		ws.On(178, r => Answer(new Dictionary<byte, object> { { 2, 5 } }));
		var modes = Get<GameModeAvailabilityController>();
		EngineHost.RunFrames(3);
		Assert.Equal(GameModeAvailabilityState.PlatoonLocked, modes.GetAvailability());
		Push(25, Friends());
		Assert.Equal(GameModeAvailabilityState.Available, modes.GetAvailability());
	}

	[Fact]
	public void ChosenClanAvatarIsScaledForItsPreview()
	{
		// The bundled avatar image is copied to a temporary path, which is then typed into the
		// file browser.
		string file = System.IO.Path.GetTempFileName();
		System.IO.File.Copy(System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", "Avatars", "0.png"), file, true);
		var view = Scene<Mothership.GUI.Clan.UploadAvatarView>();
		var browser = view.GetComponent<FileBrowser>();
		// Nothing in the fragment sends the create-clan form's upload click; the test sends it as that form would.
		new Svelto.SignalChain.SignalChain(view.transform).Send(new SocialMessage(SocialMessageType.CreateClanUploadAvatarClicked, "", null));
		// The upload message sets the browser's title before any path is submitted.
		Assert.Equal("Select a clan avatar image", browser.title.text);
		browser.path.value = file;
		browser.path.Submit();
		// The chosen image reaches the preview as a 100 by 100 texture.
		Assert.Equal((100, 100), (view.preview.mainTexture.width, view.preview.mainTexture.height));
	}

	[Fact]
	public void NotificationBoxesTellOfClanAndFriendInvitations()
	{
		var boxes = Get<Svelto.Context.UnityContext>().GetComponentsInChildren<NotificationsBoxView>(true);
		// The two boxes are taken in hierarchy order: the first holds clan notices and the second
		// friend notices.
		var (clan, friend) = (boxes[0], boxes[1]);
		// A clan invite event needs only the clan name at key 31.
		Push(22, new Dictionary<byte, object> { { 31, "Bolts" } });
		// The static friend list is reset before the friend request event. That event carries the
		// sender at key 1, an avatar table at key 9 and further fields.
		FriendsList.friends = new List<Friend>();
		var avatar = new ExitGames.Client.Photon.Hashtable { { "customAvatar", false }, { "avatarId", 0 } };
		Push(1, new Dictionary<byte, object> { { 1, "Ann" }, { 31, null }, { 33, new byte[0] }, { 2, true }, { 9, avatar } });
		Assert.Equal(new[] { "You are invited to join the clan Bolts" }, Rows(clan.notifications));
		Assert.Equal(new[] { "Ann wants to be your friend" }, Rows(friend.notifications));
	}

	[Fact]
	public void FriendScreenOpensAndClosesOnSocialMessagesKeepingTheShortcutMode()
	{
		var screen = Scene<FriendScreen>();
		// Another screen is shown first, so the friend screen opens over it.
		root.screens.ShowScreen(GuiScreens.BattleStatsScreen);
		var chain = new Svelto.SignalChain.SignalChain(screen.transform);
		chain.Send(new SocialMessage(SocialMessageType.MaximizeFriendScreen, "", null));
		// Maximising the screen allows every shortcut except Esc. Closing it by name leaves only
		// Esc.
		Assert.Equal((true, ShortCutMode.AllExceptEsc), (screen.IsActive(), root.screens.GetShortCutMode()));
		chain.Send(new SocialMessage(SocialMessageType.CloseSocialScreens, "FriendScreen", null));
		Assert.Equal((false, ShortCutMode.OnlyEsc), (screen.IsActive(), root.screens.GetShortCutMode()));
		// A screen size of 800 by 500 hides the full content panel.
		Get<FriendScreenController>().OnScreenSizeChanged(800, 500);
		Assert.False(screen.fullContent.activeSelf);
	}

	[Fact]
	public void FriendMenuOffersAPartyInviteOnlyForAFriendOutOfThePartyAndRefreshesTheList()
	{
		var screen = Scene<FriendScreen>();
		UICamera.currentCamera = new GameObject().AddComponent<Camera>();
		var popup = Popup(PopupMenuType.Friend);
		// The 165 reply and the first 164 reply succeed with an empty party. Ann is online and
		// outside the party, so she gets the invite entry.
		ws.On(165, r => Answer(new Dictionary<byte, object>()));
		ws.On(164, r => Answer(Friends()));
		var menu = Get<SocialPopupPresenter>();
		var ann = new Friend("Ann") { IsOnline = true };
		menu.OpenFriendMenu(ann);
		EngineHost.RunFrames(3);
		Assert.Equal(new[] { "Invite to party", "Remove friend" }, Items(popup));
		// Once the friend list reply puts Ann in the party, reopening the menu drops the invite
		// entry.
		ws.On(164, r => Answer(Friends("Me", "Ann")));
		menu.OpenFriendMenu(ann);
		EngineHost.RunFrames(3);
		Assert.Equal(new[] { "Remove friend" }, Items(popup));
		// The friend list is rebuilt from this reply's key 2 names and key 3 flags. This is why
		// Ann still appears after the removal request.
		ws.On(166, r => Answer(new Dictionary<byte, object> { { 2, new[] { "Ann" } }, { 3, new[] { true } } }));
		UICamera.Click(popup.transform.Find("RemoveFriend").gameObject);
		UICamera.Click(popup.transform.Find("ConfirmButton").gameObject);
		EngineHost.RunFrames(3);
		Assert.Equal("Ann", ws.Received.Find(r => r.OperationCode == 166).Parameters[1]);
		Assert.Equal(new[] { "Ann" }, Rows(screen.friendsList));
	}
}

// The clan season rewards as the start-up sequence of the main scene shows them.
public class ClanSeasonRewardStartupTests
{
	[Fact]
	public void ClanSeasonRewardsAreListedThenConfirmedAndClosed()
	{
		// With no fixture here, the globals that start-up touches are reset by hand: the engine,
		// the server stubs, the cached crates and the user name.
		EngineHost.Reset();
		Server.ResetAll();
		FriendListState.CachedCrates = null;
		Authentication.User.Instance().Username = "Me";
		Server ws = Server.Get("webservices");
		// The code 171 handler is given to Load, so it exists while the scene starts. Its arrays
		// describe one reward row: clan Bolts, rank 2, reward 500.
		MainCompositionRoot root = MainScene.Load(server => server.On(171, r => new OperationResponse { Parameters = { [31] = new[] { "Bolts" }, [2] = new[] { 2 }, [3] = new[] { 500 } } }));
		var view = root.container.Build<Svelto.Context.UnityContext>().GetComponentInChildren<ClanSeasonRewardScreenView>(true);
		GameObject confirm = view.transform.Find(ClanSeasonRewardScreenComponentNames.CONFIRM_BUTTON_NAME).gameObject;
		// The reward screen appears only after start-up has run through frames, and RunUntil is
		// given 100 as its bound.
		Assert.True(EngineHost.RunUntil(() => root.screens.IsScreenActive(GuiScreens.ClanSeasonRewardScreen), 100));
		Assert.Contains("Bolts: rank 2, reward 500", Array.ConvertAll(view.rewardsList.GetComponentsInChildren<UILabel>(), l => l.text));
		UICamera.Click(confirm);
		// Confirming leads on to the garage and sends code 51 with "Me" at key 1.
		// GetValueOrDefault keeps a request without key 1 from throwing in the check.
		Assert.True(EngineHost.RunUntil(() => root.screens.IsScreenActive(GuiScreens.Garage), 100));
		Assert.Contains(ws.Received, r => r.OperationCode == 51 && "Me".Equals(r.Parameters.GetValueOrDefault((byte)1)));
	}
}
