/*
 * Wires a popup menu view to its presenter when the view's game object arrives. The view's
 * popupMenuType selects clan, friend or party. For the matching case it sets the view name,
 * injects the presenter into the view, then calls the presenter's OnViewAttached. Other types are
 * left untouched.
 */
using Robocraft.GUI;
using Svelto.IoC;
using UnityEngine;

internal sealed class PopupMenuInitializer : IGameObjectReceiver
{
	public PopupMenuInitializer()
	{
	}

	[Inject]
	internal IContainer Container
	{
		private get
		{
			return this._container;
		}
		set
		{
			this._container = value;
		}
	}

	[Inject]
	internal ClanPopupController ClanPopupController
	{
		private get
		{
			return this._clanPopupController;
		}
		set
		{
			this._clanPopupController = value;
		}
	}

	[Inject]
	internal SocialPopupPresenter FriendPopupController
	{
		private get
		{
			return this._friendPopupController;
		}
		set
		{
			this._friendPopupController = value;
		}
	}

	[Inject]
	internal PartyPopupMenuPresenter PartyPopupController
	{
		private get
		{
			return this._partyPopupController;
		}
		set
		{
			this._partyPopupController = value;
		}
	}

	public void SetGameObject(GameObject playerOptions)
	{
		// GetComponent returns null if the object has no GenericPopupMenuView, so the switch would
		// throw NullReferenceException.
		GenericPopupMenuView component = playerOptions.GetComponent<GenericPopupMenuView>();
		switch (component.popupMenuType)
		{
		case PopupMenuType.Clan:
			component.SetViewName("ClanView");
			// The controller is injected before OnViewAttached, so the view already holds its
			// presenter when the presenter first handles it.
			component.InjectController(this.ClanPopupController);
			this.ClanPopupController.OnViewAttached(component);
			break;
		case PopupMenuType.Friend:
			component.SetViewName("FriendsView");
			component.InjectController(this.FriendPopupController);
			this.FriendPopupController.OnViewAttached(component);
			break;
		case PopupMenuType.Party:
			component.SetViewName("PartyView");
			component.InjectController(this.PartyPopupController);
			this.PartyPopupController.OnViewAttached(component);
			break;
		}
	}

	private IContainer _container;

	private ClanPopupController _clanPopupController;

	private SocialPopupPresenter _friendPopupController;

	private PartyPopupMenuPresenter _partyPopupController;
}
