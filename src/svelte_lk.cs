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
        AddFriendController command = Container.Inject<AddFriendController>(new AddFriendController());
        component.InjectController(command);
        command.afmv(component);
        GuiComponent guiComponent = GuiFactory.__n59cb269d25c7ff2cbf32a8bc(GUIComponentType.Button, null, component.inviteFriendButton, true);
        guiComponent.kme.__n74e2200b286b326831ffd91d(StringLookup.Get(-1237765816));
        guiComponent.kme.__n8a148658b13a7e6974fe20ee();
        guiComponent.kmf.ReparentOnly(component.inviteFriendButton.transform.parent);
        guiComponent = GuiFactory.__n59cb269d25c7ff2cbf32a8bc(GUIComponentType.Button, null, component.closeFriendInvitationButton, true);
        guiComponent.kme.__n74e2200b286b326831ffd91d(StringLookup.Get(-1237765779));
        guiComponent.kme.__n8a148658b13a7e6974fe20ee();
        guiComponent.kmf.ReparentOnly(component.closeFriendInvitationButton.transform.parent);
        guiComponent = GuiFactory.__n59cb269d25c7ff2cbf32a8bc(GUIComponentType.Button, null, component.dismissButton, true);
        guiComponent.kme.__n74e2200b286b326831ffd91d(StringLookup.Get(-1237766001));
        guiComponent.kme.__n8a148658b13a7e6974fe20ee();
        guiComponent.kmf.ReparentOnly(component.dismissButton.transform.parent);
        guiComponent = GuiFactory.__n59cb269d25c7ff2cbf32a8bc(GUIComponentType.TextEntry, null, component.playerNameTextField, true);
        guiComponent.kme.__n74e2200b286b326831ffd91d(StringLookup.Get(-1237765906));
        guiComponent.kme.__n8a148658b13a7e6974fe20ee();
        guiComponent.kmf.ReparentOnly(component.playerNameTextField.transform.parent);
        guiComponent.kmd.transform.position = component.playerNameTextField.transform.position;
        guiComponent = GuiFactory.__n59cb269d25c7ff2cbf32a8bc(GUIComponentType.TextLabel, null, component.errorLabel, true);
        guiComponent.kme.__n74e2200b286b326831ffd91d(StringLookup.Get(-1237766109));
        guiComponent.kme.__n8a148658b13a7e6974fe20ee();
        guiComponent.kmf.ReparentOnly(gameObject.transform);
        guiComponent.kmd.SetActive(false);
    }
}
