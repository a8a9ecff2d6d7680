using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using GameServer;
using Mothership;
using Mothership.GUI.Clan;
using Mothership.GUI.Party;
using Mothership.GUI.Social;
using Robocraft.GUI;
using UnityEngine;

// The main scene as Unity loads it after login: the server stand-in gets its answers to what the main context asks as it
// starts (with those a run varies over them), the prefabs the main context builds by name are put in Resources, the main
// menu (the ConfigProvider with the practice maps) is made, then the scene's GUI (salvage crate screen, league badge
// screen, clan season rewards, friend screen, bundle award dialog, robot shop) and the target indicator prefab are made
// under the MainContext object, which wakes last. The host builds the scene again when the game loads the level "Main".
internal static class MainScene
{
	/// <summary>
	/// Runs the default answers first and the run's own after them, on the same server, so a run
	/// need only give the operations it varies.
	/// </summary>
	public static MainCompositionRoot Load(Action<Server> answers = null)
	{
		Serve();
		if (answers != null)
			answers(Server.Get("webservices"));
		return Build();
	}

	static MainCompositionRoot Build()
	{
		// The entry rebuilds through Build, not Load, so a reload of "Main" keeps the answers the
		// server already holds and does not serve the defaults again.
		EngineHost.Scenes["Main"] = () => Build();
		// The prefabs must be in Resources before MainContext wakes, as it builds them by name.
		Prefabs();
		new GameObject("MainMenu").AddComponent<ConfigProvider>().maps = new[] { "Quarry", "Canyon" };
		GameObject root = new GameObject("MainContext");
		GameObject crates = Child(root, "CrateScreen");
		crates.AddComponent<OpenSalvageCrateDisplay>().stateMachine = crates.AddComponent<PlayMakerFSM>();
		crates.SetActive(false);
		Child(root, "LeagueBadge").AddComponent<LeagueRewardBadgeUnlockScreen>().gameObject.SetActive(false);
		GameObject rewards = Child(root, "ClanSeasonRewards");
		rewards.AddComponent<ClanSeasonRewardScreenView>().rewardsList = List(rewards);
		GuiWidget<UIButton>(rewards, ClanSeasonRewardScreenComponentNames.CONFIRM_BUTTON_NAME);
		rewards.SetActive(false);
		GameObject friends = Child(root, "FriendScreen");
		FriendScreen friendScreen = friends.AddComponent<FriendScreen>();
		friendScreen.mainPanel = Child(friends, "MainPanel");
		friendScreen.fullContent = Child(friendScreen.mainPanel, "FullContent");
		friendScreen.friendsList = List(friendScreen.fullContent);
		GameObject bundles = Child(root, "BundleAwardDialog");
		ResultsDialog dialog = bundles.AddComponent<ResultsDialog>();
		dialog.text = Child(bundles, "Text").AddComponent<UILabel>();
		dialog.Submit = Child(bundles, "Submit").AddComponent<UIButton>();
		bundles.SetActive(false);
		RobotShopCommunityListView shopList = Child(root, "RobotShop").AddComponent<RobotShopCommunityListView>();
		shopList.earningButton = Child(shopList.gameObject, "ClaimEarnings").AddComponent<UIButton>();
		shopList.earningsLabel = Child(shopList.gameObject, "Earnings").AddComponent<UILabel>();
		shopList.collectedEarningsLabel = Child(shopList.gameObject, "CollectedEarnings").AddComponent<UILabel>();
		RobotShopModelView shopModel = Child(root, "RobotShopModel").AddComponent<RobotShopModelView>();
		(shopModel.nameLabel, shopModel.previousButton, shopModel.nextButton) = (Child(shopModel.gameObject, "Name").AddComponent<UILabel>(), Child(shopModel.gameObject, "Previous"), Child(shopModel.gameObject, "Next"));
		// After the friend screen is made, because SocialViews closes its main panel and adds its
		// menu under it.
		SocialViews(root, friendScreen);
		Screens(root);
		Child(root, "TargetIndicator").SetActive(false);
		// AddComponent on an active object wakes the component at once, so this must come after
		// every child it looks for.
		root.AddComponent<MainContext>();
		return MainCompositionRoot.current;
	}

	// Blank placeholders with the components their code reads, under an inactive holder, as Unity keeps prefabs out of the
	// scene: instances are active unless the prefab is not.
	static void Prefabs()
	{
		GameObject holder = new GameObject("Prefabs");
		holder.SetActive(false);
		// Every prefab is both put in Resources under its name and made a child of the inactive
		// holder.
		GameObject Prefab(string name) { return Resources.HostPrefabs[name] = Child(holder, name); }
		// The prefab itself is inactive, so its instances start hidden.
		Prefab("GenericErrorDialogue").AddComponent<GenericErrorDialogue>().gameObject.SetActive(false);
		Prefab("GenericLoadingPanel").AddComponent<GenericLoadingScreen>();
		Prefab("GenericLoadingScreen").AddComponent<GenericLoadingScreen>();
		Prefab("LoginOverlay");
		// The cube types' prefabs (src/Resources/CubeTypes).
		foreach (string cube in new[] { "Laser", "Rocket", "Block" })
			Prefab(cube);
		GameObject hud = Prefab("SpeedometerHud");
		hud.AddComponent<SpeedometerHud>().speedLabel = hud.AddComponent<UILabel>();
		Prefab("WinEffect").AddComponent<Animation>().clipLength = 0.5f;
		Prefab("HitEffect").AddComponent<ParticleSystem>();
		SupernovaEffect nova = Prefab("Effects/SupernovaEffect").AddComponent<SupernovaEffect>();
		nova.offsetFromBase = new Vector3(0, 5, 0);
		nova.baseRoot = Child(nova.gameObject, "Cube");
		nova.baseRoot.layer = LegConstants.MachineCubeLayer;
	}

	// The social views and their menus and dialogs: the clan screen (its buttons, lists, avatar, description field, member
	// menu, avatar upload with its file browser, and leave confirmation dialog), the party bar (a slot, its menu and invite
	// popup), the friend screen (closed) with its menu, the clan and friend notification boxes, the chat's channel filter, and
	// the add-friend panel with the widgets its components are made from.
	static void SocialViews(GameObject root, FriendScreen friends)
	{
		GameObject clan = Child(root, "Clan");
		YourClanView clanView = clan.AddComponent<YourClanView>();
		foreach (string name in new[] { "CreateClanButton", "LeaveClanButton", "ButtonLeaveClan", "ButtonCreateClan", "ButtonSendRequest" })
			GuiWidget<UIButton>(clan, name);
		(clanView.membersList, clanView.requestsList, clanView.invitationsList) = (List(clan, "ViewMemberClicked", "MemberActions", "InviteToParty"), List(clan), List(clan));
		clanView.clanAvatar = Child(clan, "Avatar").AddComponent<UITexture>();
		Child(clan, "Description").AddComponent<EditableTextFieldView>();
		Popup(clan, PopupMenuType.Clan);
		GameObject upload = Child(clan, "UploadAvatar");
		upload.AddComponent<UploadAvatarView>().preview = Child(upload, "Preview").AddComponent<UITexture>();
		FileBrowser browser = upload.AddComponent<FileBrowser>();
		(browser.title, browser.path) = (Child(upload, "Title").AddComponent<UILabel>(), Child(upload, "Path").AddComponent<UIInput>());
		GameObject confirm = Child(clan, "ConfirmationDialog");
		confirm.AddComponent<ConfirmationDialogView>();
		GuiWidget<UIButton>(confirm, "ConfirmLeaveClanButton");
		GuiWidget<UIButton>(confirm, "CancelLeaveClanButton");
		confirm.SetActive(false);
		GameObject party = Child(root, "Party");
		party.AddComponent<PartyGUIView>();
		PartyIconView slot = Child(party, "Slot").AddComponent<PartyIconView>();
		slot.PositionIndex = 1;
		(slot.PlayerAvatar, slot.NameLabel) = (Child(slot.gameObject, "Avatar").AddComponent<UITexture>(), Child(slot.gameObject, "Name").AddComponent<UILabel>());
		(slot.PlusButton, slot.PendingIcon, slot.ReadyIcon, slot.LeaderIcon) = (Child(slot.gameObject, "Plus"), Child(slot.gameObject, "Pending"), Child(slot.gameObject, "Ready"), Child(slot.gameObject, "Leader"));
		slot.ButtonContainer = Child(slot.gameObject, "Frame").AddComponent<UISprite>().gameObject;
		Popup(party, PopupMenuType.Party);
		GameObject invite = Child(party, "Invite");
		invite.AddComponent<InvitePlayerToPartyGuiView>().errorLabel = Child(invite, "Error").AddComponent<UILabel>();
		GuiWidget<UIInput>(invite, "PlayerNameInput");
		GuiWidget<UIButton>(invite, "SendInviteButton");
		invite.SetActive(false);
		// Closed here, after the friend list was made under it in Build.
		friends.mainPanel.SetActive(false);
		GuiWidget<UIButton>(Popup(friends.gameObject, PopupMenuType.Friend), "ConfirmButton");
		foreach (NotificationsBoxType type in new[] { NotificationsBoxType.Clan, NotificationsBoxType.Friend })
		{
			// An enum joined to a string gives its name, so the boxes are "ClanNotifications" and
			// "FriendNotifications".
			NotificationsBoxView box = Child(root, type + "Notifications").AddComponent<NotificationsBoxView>();
			(box.notificationsBoxType, box.notifications) = (type, List(box.gameObject));
		}
		ChatFilterView chatFilter = Child(root, "ChatFilter").AddComponent<ChatFilterView>();
		chatFilter.popupList = chatFilter.gameObject.AddComponent<UIPopupList>();
		GameObject addFriend = Child(root, "AddFriend");
		AddFriendView addFriendView = addFriend.AddComponent<AddFriendView>();
		(addFriendView.inviteFriendButton, addFriendView.closeFriendInvitationButton, addFriendView.dismissButton) = (Widget<UIButton>(addFriend, "Invite"), Widget<UIButton>(addFriend, "Close"), Widget<UIButton>(addFriend, "Dismiss"));
		(addFriendView.playerNameTextField, addFriendView.errorLabel) = (Widget<UIInput>(addFriend, "Name"), Widget<UILabel>(addFriend, "Error"));
	}

	// A popup menu of a type, closed, its items made from a button with a label.
	static GameObject Popup(GameObject parent, PopupMenuType type)
	{
		// Named from the type, e.g. "ClanMenu", "PartyMenu" or "FriendMenu".
		GameObject popup = Child(parent, type + "Menu");
		GenericPopupMenuView menu = popup.AddComponent<GenericPopupMenuView>();
		menu.popupMenuType = type;
		// The label goes on the same object as the button, and the template is closed so only its
		// copies show.
		menu.itemTemplate = Widget<UIButton>(popup, "Item");
		menu.itemTemplate.AddComponent<UILabel>();
		menu.itemTemplate.SetActive(false);
		popup.SetActive(false);
		return popup;
	}

	// The screens that the start-up and the garage open: the avatar selection (the preset avatars and the custom one in its
	// three looks, each button with its texture and selection border, the preview, the upload and buy-premium buttons and
	// the file browser), the review popup, and the tutorial screen with its FSM and dialog line.
	static void Screens(GameObject root)
	{
		GameObject avatars = Child(root, "AvatarSelection");
		// Each avatar button holds its texture and its selection border as children.
		GameObject AvatarButton(string name) { GameObject button = Child(avatars, name); Child(button, "texture").AddComponent<UITexture>(); Child(button, "border default image"); return button; }
		AvatarSelectionView view = avatars.AddComponent<AvatarSelectionView>();
		FileBrowser browser = avatars.AddComponent<FileBrowser>();
		(browser.title, browser.path) = (Child(avatars, "Title").AddComponent<UILabel>(), Child(avatars, "Path").AddComponent<UIInput>());
		(view.PresetAvatarGameObjects, view.CustomAvatarGameObjectHasUploaded) = (new[] { AvatarButton("Preset0"), AvatarButton("Preset1") }, AvatarButton("Custom"));
		(view.CustomAvatarGameObjectNotUploadedHasPremium, view.CustomAvatarGameObjectNotUploadedNoPremium) = (Child(avatars, "CustomPremium"), Child(avatars, "CustomNoPremium"));
		(view.UploadButtonGameObject, view.BuyPremiumButtonGameObject) = (Child(avatars, "Upload"), Child(avatars, "BuyPremium"));
		view.CustomAvatarPreviewTextures = new[] { Child(avatars, "Preview").AddComponent<UITexture>() };
		Child(root, "ReviewPopup").AddComponent<ReviewRequestView>().gameObject.SetActive(false);
		TutorialScreenBase tutorial = Child(root, "TutorialScreen").AddComponent<TutorialScreenBase>();
		(tutorial.stateMachine, tutorial.dialog) = (tutorial.gameObject.AddComponent<PlayMakerFSM>(), Child(tutorial.gameObject, "Dialog").AddComponent<UILabel>());
		tutorial.gameObject.SetActive(false);
	}

	/// <summary>
	/// Returns the child object, not the component added to it.
	/// </summary>
	static GameObject Widget<T>(GameObject parent, string name) where T : Component
	{
		return Child(parent, name).AddComponent<T>().gameObject;
	}

	// A widget that its controller knows by name, made a GUI component by the component the scene places on it.
	static GameObject GuiWidget<T>(GameObject parent, string name) where T : Component
	{
		GameObject widget = Widget<T>(parent, name);
		widget.AddComponent<GuiComponentWidget>();
		return widget;
	}

	/// <summary>
	/// A false worldPositionStays keeps the child's local position, rotation and scale as made
	/// rather than moving them to keep its world place.
	/// </summary>
	static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.SetParent(parent.transform, false);
		return child;
	}

	/// <summary>
	/// Each call adds a child named "List" whose row template has a label, a texture and one button
	/// per given name; the template is closed so only its copies show.
	/// </summary>
	static GenericListComponent List(GameObject parent, params string[] buttons)
	{
		GenericListComponent list = Child(parent, "List").AddComponent<GenericListComponent>();
		list.rowTemplate = Child(list.gameObject, "Row");
		list.rowTemplate.AddComponent<UILabel>();
		list.rowTemplate.AddComponent<UITexture>();
		foreach (string button in buttons)
			Child(list.rowTemplate, button).AddComponent<UIButton>();
		list.rowTemplate.SetActive(false);
		return list;
	}

	// A player with no crates, rewards, badge, battles, purchases, clan invitations, friends or party waiting, in the general
	// chat channel, whose session is valid.
	static void Serve()
	{
		// The same server name Load hands to a run's answers.
		Server webServices = Server.Get("webservices");
		Answer(webServices, 190, (1, true));
		Answer(webServices, 170, (149, false));
		Answer(webServices, 171, (31, new string[0]), (2, new int[0]), (3, new int[0]));
		Answer(webServices, 78, (84, new byte[4]));
		Answer(webServices, 38, (45, 1), (42, "Garage 1"), (40, "1"), (41, "1"));
		// Operation 51 is asked by two requests: the Photon authentication sends the user name, the inventory nothing.
		webServices.On(51, request => request.Parameters.ContainsKey(1) ? Response((50, 5000000000L), (47, 1), (49, 1)) : Response((61, new Hashtable())));
		Answer(webServices, 53, (50, 0), (54, 0), (55, 0), (56, 0), (57, 0), (58, 0), (59, 0), (61, 0));
		Answer(webServices, 79, (1, new Dictionary<string, Hashtable>()));
		Answer(webServices, 47, (1, new Dictionary<string, Hashtable>()));
		Answer(webServices, 81, (86, 0));
		Answer(webServices, 86, (1, false));
		Answer(webServices, 61, (69, new Hashtable()));
		Answer(webServices, 8, (15, new string[0]));
		Answer(webServices, 192, (1, new Hashtable[0]));
		Answer(webServices, 180, (1, new string[0]));
		Answer(webServices, 173, (2, new[] { "general" }), (3, new[] { (int)ChannelPrivacy.Public }));
		Answer(webServices, 164, (2, new string[0]), (4, new string[0]), (5, new string[0]), (6, new int[0]));
		// The server's data of the cube types the game ships, with a clone of the laser.
		Answer(webServices, 48, (1, new Dictionary<string, Hashtable> { ["1"] = new Hashtable { ["health"] = 500, ["cpuRating"] = 7, ["supportedLegs"] = 5, ["itemCategory"] = (int)ItemCategory.LaserCannon, ["itemSize"] = (int)ItemSize.Small },
			["2"] = new Hashtable { ["health"] = 300, ["itemCategory"] = (int)ItemCategory.RocketLauncher, ["itemSize"] = (int)ItemSize.Medium }, ["3"] = new Hashtable { ["health"] = 10 },
			["1f"] = new Hashtable { ["cloneOf"] = 1, ["nameStrKey"] = "strCubeGoldLaser", ["buildVisibility"] = (int)BuildVisibility.Hidden } }));
	}

	/// <summary>
	/// The parameters are captured once, so every request for the operation gets the same value
	/// objects, though each gets a new response.
	/// </summary>
	static void Answer(Server server, byte operation, params (byte key, object value)[] parameters)
	{
		server.On(operation, request => Response(parameters));
	}

	/// <summary>
	/// A key given twice keeps its last value.
	/// </summary>
	static OperationResponse Response(params (byte key, object value)[] parameters)
	{
		OperationResponse response = new OperationResponse();
		foreach ((byte key, object value) in parameters)
			response.Parameters[key] = value;
		return response;
	}
}
