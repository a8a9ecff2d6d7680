/*
 * Wires each social view in a built GUI prefab to a controller, including views under inactive
 * children since every lookup passes true. Most views get a new controller, built and injected
 * through the container, and the view and controller are then linked both ways. The friend screens
 * and season reward screens instead share one injected controller. Clan presenters are also
 * registered with the social screen manager, so bus messages reach them.
 */
using System.Collections.Generic;
using Mothership;
using Mothership.GUI.Clan;
using Mothership.GUI.Party;
using Mothership.GUI.Social;
using Svelto.Context;
using Svelto.IoC;
using UnityEngine;

// Joins the views of a built social GUI prefab (clan section, friend screen, party bar, slots and invite popup, chat channel
// filter, clan avatar upload, clan season rewards) to their controllers, made and injected through the container.
internal sealed class SocialScreensBinder : IGameObjectReceiver
{
	[Inject] internal IContainer Container { private get; set; }
	[Inject] internal ChatChannelList ChatChannels { private get; set; }
	[Inject] internal IContextNotifer ContextNotifier { private get; set; }
	[Inject] internal SocialScreenManager SocialScreens { private get; set; }
	[Inject] internal FriendScreenController FriendScreens { private get; set; }
	[Inject] internal ClanSeasonRewardComponent SeasonRewards { private get; set; }

	public void SetGameObject(GameObject gameObject)
	{
		// Each PartyGUIView gets its own presenter; none are shared between views.
		foreach (PartyGUIView view in gameObject.GetComponentsInChildren<PartyGUIView>(true))
		{
			PartyPresenter presenter = Container.Inject(new PartyPresenter());
			presenter.SetView(view);
			view.InjectController(presenter);
		}
		foreach (PartyIconView view in gameObject.GetComponentsInChildren<PartyIconView>(true))
			view.SetPresenter(Container.Inject(new PartyIconMediator()));
		foreach (ChatFilterView view in gameObject.GetComponentsInChildren<ChatFilterView>(true))
		{
			ChatFilterPopupController controller = new ChatFilterPopupController();
			controller.SetView(view);
			controller.SetChannelList(ChatChannels);
			view.InjectController(controller);
			// Channel loading starts once per filter view found. On success that view is sent
			// ChannelsUpdated; on failure the service error dialogue is shown.
			ChatChannels.Load(() => view.Dispatch(TypedValue.ViewEventType.ChannelsUpdated, null), ErrorDialogueService.ShowServiceError);
		}
		foreach (YourClanView view in gameObject.GetComponentsInChildren<YourClanView>(true))
		{
			ClanPresenter clan = Container.Inject(new ClanPresenter());
			// This listener registration lets framework teardown reach the presenter. The
			// presenter is initialized and registered for bus messages before its view is set.
			ContextNotifier.AddFrameworkDestructionListener(clan);
			clan.Initialize();
			SocialScreens.RegisterDispatchers(new List<BaseSocialViewDispatcher> { clan });
			clan.SetView(view);
		}
		foreach (FriendScreen view in gameObject.GetComponentsInChildren<FriendScreen>(true))
		{
			// FriendScreens is a single injected controller, handed every FriendScreen found.
			FriendScreens.SetFriendScreen(view);
			view.InjectController(FriendScreens);
		}
		foreach (InvitePlayerToPartyGuiView view in gameObject.GetComponentsInChildren<InvitePlayerToPartyGuiView>(true))
		{
			InvitePartyController controller = Container.Inject(new InvitePartyController());
			controller.Bind(view);
			view.InjectController(controller);
		}
		foreach (UploadAvatarView view in gameObject.GetComponentsInChildren<UploadAvatarView>(true))
		{
			ClanAvatarUploader uploader = new ClanAvatarUploader();
			uploader.BindView(view);
			view.InjectController(uploader);
		}
		foreach (ClanSeasonRewardScreenView view in gameObject.GetComponentsInChildren<ClanSeasonRewardScreenView>(true))
		{
			// SeasonRewards is also one shared instance, bound to each season reward view found.
			view.InjectController(SeasonRewards);
			SeasonRewards.BindView(view);
		}
	}
}
