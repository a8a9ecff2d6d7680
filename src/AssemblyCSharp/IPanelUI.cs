/// <summary>
/// Anchorable UI panel contract that is set up, given an IUiPanelController, and then shown and
/// hidden; the controller in turn takes this panel through SetPanel.
/// </summary>
internal interface IPanelUI : IAnchorableUIElement
{
    void Setup();

    void SetController(IUiPanelController controller);

    void Show();

    void Hide();
}
