/*
 * Links the add-friend view on a received game object to a newly injected controller, then builds
 * GUI components over the view's widgets. The widgets are three buttons, a player-name text field
 * and an error label. Each component goes through the same steps: build it from the factory, name
 * it with a looked-up string, initialize it, and reparent it under the original widget's parent.
 * Container and GuiFactory must be injected before SetGameObject runs, because both are used there
 * without null checks.
 */
using Robocraft.GUI;
using UnityEngine;

internal sealed class AddFriendViewInitializer : IGameObjectReceiver
{
    private Svelto.IoC.IContainer _container;

    private GuiComponentFactory _guiFactory;

    public AddFriendViewInitializer()
    {
    }

    [Svelto.IoC.Inject]
    internal Svelto.IoC.IContainer Container
    {
        private get
        {
            return _container;
        }
        set
        {
            _container = value;
        }
    }

    [Svelto.IoC.Inject]
    internal GuiComponentFactory GuiFactory
    {
        private get
        {
            return _guiFactory;
        }
        set
        {
            _guiFactory = value;
        }
    }

    public void SetGameObject(GameObject gameObject)
    {
        Mothership.AddFriendView component = gameObject.GetComponent<Mothership.AddFriendView>();
        // Creating the controller through the container fills its own injected dependencies before
        // view and controller are linked to each other.
        AddFriendController controller = Container.Inject<AddFriendController>(new AddFriendController());
        component.InjectController(controller);
        controller.SetView(component);
        GuiComponent guiComponent = GuiFactory.Build(GUIComponentType.Button, null, component.inviteFriendButton, true);
        guiComponent.logic.SetName(StringLookup.Get(-1237765816));
        guiComponent.logic.Initialize();
        // Reparenting to the wrapped widget's parent keeps the built button at the same place in
        // the hierarchy as the widget.
        guiComponent.view.ReparentOnly(component.inviteFriendButton.transform.parent);
        guiComponent = GuiFactory.Build(GUIComponentType.Button, null, component.closeFriendInvitationButton, true);
        guiComponent.logic.SetName(StringLookup.Get(-1237765779));
        guiComponent.logic.Initialize();
        guiComponent.view.ReparentOnly(component.closeFriendInvitationButton.transform.parent);
        guiComponent = GuiFactory.Build(GUIComponentType.Button, null, component.dismissButton, true);
        guiComponent.logic.SetName(StringLookup.Get(-1237766001));
        guiComponent.logic.Initialize();
        guiComponent.view.ReparentOnly(component.dismissButton.transform.parent);
        guiComponent = GuiFactory.Build(GUIComponentType.TextEntry, null, component.playerNameTextField, true);
        guiComponent.logic.SetName(StringLookup.Get(-1237765906));
        guiComponent.logic.Initialize();
        guiComponent.view.ReparentOnly(component.playerNameTextField.transform.parent);
        // Only the text entry also copies the original field's world position, so it sits exactly
        // over that field.
        guiComponent.gameObject.transform.position = component.playerNameTextField.transform.position;
        guiComponent = GuiFactory.Build(GUIComponentType.TextLabel, null, component.errorLabel, true);
        guiComponent.logic.SetName(StringLookup.Get(-1237766109));
        guiComponent.logic.Initialize();
        // Unlike the others, the error label goes directly under the view's root transform, and it
        // starts inactive.
        guiComponent.view.ReparentOnly(gameObject.transform);
        guiComponent.gameObject.SetActive(false);
    }
}
