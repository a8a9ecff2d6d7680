/// <summary>
/// Controller contract for one IPanelUI: it holds the panel, a title and a service host, shows and
/// hides the panel, and handles GenericComponentMessage values; the panel takes the controller back
/// through SetController.
/// </summary>
internal interface IUiPanelController
{
    IPanelUI GetPanel();
    
    string GetTitle();

    void SetTitle(string title);

    void SetServiceHost(IServiceBehaviourHost serviceHost);

    void SetPanel(IPanelUI panel);

    void ShowPanel();

    void HidePanel();

    void HandleMessage(Robocraft.GUI.GenericComponentMessage message);
}
