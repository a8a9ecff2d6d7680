using System;
using ExitGames.Client.Photon;
using GameServer;
using Mothership;
using UnityEngine;
using Xunit;

public class SocialScreenTests : IClassFixture<MainContextFixture>
{
	readonly MainCompositionRoot root;
	readonly Server ws = Server.Get("webservices");

	public SocialScreenTests(MainContextFixture fixture)
	{
		root = fixture.root;
		Server.ResetAll();
		Authentication.User.Instance().Username = "Me";
	}

	T Get<T>() { return root.container.Build<T>(); }

	static OperationResponse Reply(params (byte key, object value)[] parameters)
	{
		var response = new OperationResponse();
		foreach (var p in parameters) response.Parameters[p.key] = p.value;
		return response;
	}

	static GameObject Child<T>(GameObject parent, string name) where T : Component
	{
		var go = new GameObject(name);
		go.AddComponent<T>();
		go.transform.SetParent(parent.transform, false);
		return go;
	}

	[Fact]
	public void EditableTextFieldIsJoinedToAnInjectedController()
	{
		var view = new GameObject().AddComponent<Mothership.GUI.Clan.EditableTextFieldView>();
		Get<EditableTextFieldViewInitializer>().SetGameObject(view.gameObject);
		Assert.Same(view, view.controller.view);
	}

	[Fact]
	public void AddFriendViewGetsItsFiveNamedComponentsWithTheErrorLabelHidden()
	{
		var go = new GameObject("AddFriend");
		var view = go.AddComponent<AddFriendView>();
		view.inviteFriendButton = Child<UIButton>(go, "a");
		view.closeFriendInvitationButton = Child<UIButton>(go, "b");
		view.dismissButton = Child<UIButton>(go, "c");
		view.playerNameTextField = Child<UIInput>(go, "d");
		view.errorLabel = Child<UILabel>(go, "e");
		Get<AddFriendViewInitializer>().SetGameObject(go);
		Assert.Same(view, view.controller.view);
		foreach (string name in new[] { "InviteFriendButton", "CloseFriendInvitationButton", "DismissButton", "PlayerNameInput" })
			Assert.True(go.transform.Find(name).gameObject.activeSelf);
		Assert.False(go.transform.Find("ErrorLabel").gameObject.activeSelf);
	}

	[Fact]
	public void ChatFilterListsThePlayersChannelsAfterLoadingThem()
	{
		ws.On(173, r => Reply((2, new[] { "general", "Bolts" }), (3, new[] { (int)ChannelPrivacy.Public, (int)ChannelPrivacy.Private })));
		var view = new GameObject().AddComponent<ChatFilterView>();
		view.popupList = view.gameObject.AddComponent<UIPopupList>();
		Get<SocialScreensBinder>().SetGameObject(view.gameObject);
		Assert.Equal(new[] { "Add channel...", "general", "Bolts (private)" }, view.popupList.items);
		view.popupList.value = "general";
		view.popupList.value = "Add channel...";
		Assert.Equal("Add channel...", view.popupList.value);
	}

	[Fact]
	public void BattleChatModeJoinsAndLeavesTheBattlesChannel()
	{
		ws.On(174, r => Reply());
		ws.On(175, r => Reply());
		SessionState.RoomId = 42;
		var mode = Get<BattleModeEntry>();
		var channels = Get<ChatChannelList>();
		int before = channels.GetServiceId();
		mode.OnActivate();
		Assert.Equal(("42", (int)ChannelPrivacy.Battle), ((string)ws.Received[0].Parameters[1], (int)ws.Received[0].Parameters[2]));
		Assert.Equal("42", channels.GetService<ChannelInfo>(channels.GetServiceId() - 1).__nd75dd6ebaf0b44968dacb873());
		mode.OnDeactivate();
		Assert.Equal(175, ws.Received[1].OperationCode);
		Assert.Equal(before, channels.GetServiceId());
	}

	[Fact]
	public void PartySlotShowsItsMemberAndClearsWhenTheMemberGoes()
	{
		var bar = new GameObject("Party").AddComponent<PartyGUIView>();
		var slot = Child<PartyIconView>(bar.gameObject, "Slot").GetComponent<PartyIconView>();
		slot.PositionIndex = 1;
		slot.PlayerAvatar = Child<UITexture>(slot.gameObject, "Avatar").GetComponent<UITexture>();
		slot.NameLabel = Child<UILabel>(slot.gameObject, "Name").GetComponent<UILabel>();
		foreach (string icon in new[] { "Plus", "Pending", "Ready", "Leader" }) Child<UISprite>(slot.gameObject, icon);
		slot.PlusButton = slot.transform.Find("Plus").gameObject;
		slot.PendingIcon = slot.transform.Find("Pending").gameObject;
		slot.ReadyIcon = slot.transform.Find("Ready").gameObject;
		slot.LeaderIcon = slot.transform.Find("Leader").gameObject;
		Get<SocialScreensBinder>().SetGameObject(bar.gameObject);
		var chain = new Svelto.SignalChain.SignalChain(bar.transform);
		chain.DeepBroadcast(new PlayerSlotMessage(1, "Ann", new AvatarInfo(false, 1), PartyStatus.PlatoonMemberState.Invited, true));
		chain.DeepBroadcast(new PlayerSlotMessage(2, "Bob", new AvatarInfo(false, 0), PartyStatus.PlatoonMemberState.InQueue, false));
		Assert.Equal("Ann", slot.PlayerName);
		Assert.Same(Get<IAvatarService>().GetMaps().GetTexture(1), slot.PlayerAvatar.mainTexture);
		Assert.Equal((true, false, true, false, true), (slot.PlayerAvatar.gameObject.activeSelf, slot.PlusButton.activeSelf, slot.PendingIcon.activeSelf, slot.ReadyIcon.activeSelf, slot.LeaderIcon.activeSelf));
		chain.DeepBroadcast(new PlayerSlotMessage(1, "", null, PartyStatus.PlatoonMemberState.Ready, false));
		Assert.Equal(("", false, true, false), (slot.PlayerName, slot.PlayerAvatar.gameObject.activeSelf, slot.PlusButton.activeSelf, slot.LeaderIcon.activeSelf));
	}
}
