/*
 * Gets the EditableTextFieldView from the received game object and creates an
 * EditableTextController through the injected container so its dependencies are filled. It then
 * links view and controller to each other. Container must be injected before SetGameObject runs.
 */
using UnityEngine;

internal sealed class EditableTextFieldViewInitializer : IGameObjectReceiver
{
    private Svelto.IoC.IContainer _container;

    public EditableTextFieldViewInitializer()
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

    public void SetGameObject(GameObject gameObject)
    {
        Mothership.GUI.Clan.EditableTextFieldView component = gameObject.GetComponent<Mothership.GUI.Clan.EditableTextFieldView>();
        EditableTextController controller = Container.Inject<EditableTextController>(new EditableTextController());
        component.InjectController(controller);
        controller.SetView(component);
    }
}
