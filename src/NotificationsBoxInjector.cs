/*
 * Wires a notifications box GameObject to a controller. It reads the NotificationsBoxView's type
 * and names the view. It then creates and injects a clan or friend notifications controller,
 * registers it for framework destruction, and connects controller and view both ways. Any other
 * box type is left with no controller.
 */
using Svelto.IoC;
using UnityEngine;
using Mothership.GUI.Social;
using Svelto.Context;

sealed class NotificationsBoxInjector : IGameObjectReceiver
{
    [Inject] internal IContainer Container { private get; set; }
    [Inject] internal IContextNotifer ContextNotifier { private get; set; }

	public void SetGameObject(UnityEngine.GameObject gameObject)
	{
		// GetComponent returns null when the component is missing, so the object must carry a
		// NotificationsBoxView.
		NotificationsBoxView view = gameObject.GetComponent<NotificationsBoxView>();

        var boxType = view.notificationsBoxType;
        switch (boxType)
        {
            case NotificationsBoxType.Clan:
                {
                    view.SetViewName(StringLookup.Get(-1237765847));

                    var controller = Container.Inject<ClanNotificationsController>(new ClanNotificationsController());

                    ContextNotifier.AddFrameworkDestructionListener(controller);

                    // The view receives its controller before Bind runs, so it already holds the
                    // controller once binding starts.
                    view.InjectController(controller);
                    
                    controller.Bind(view);
                    
                } break;
            case NotificationsBoxType.Friend:
                {
                    view.SetViewName(StringLookup.Get(-1237770918));

                    var controller = Container.Inject<FriendNotificationsController>(new FriendNotificationsController());

                    ContextNotifier.AddFrameworkDestructionListener(controller);

                    view.InjectController(controller);

                    controller.Bind(view);
                } break;
        }
    }
}
