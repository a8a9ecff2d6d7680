/*
 * Shows or hides a confirmation dialog view in response to generic component messages. SetView
 * must be called before any message arrives, and other message types are ignored.
 */
using Mothership.GUI.Clan;
using Robocraft.GUI;

internal sealed class ConfirmationDialogController
{
    private ConfirmationDialogView _view;

    public void OnMessage(GenericComponentMessage message)
    {
        if (message.Message == MessageType.Show)
        {
            _view.gameObject.SetActive(true);
        }
        else if (message.Message == MessageType.Hide)
        {
            _view.gameObject.SetActive(false);
        }
    }

    public void SetView(ConfirmationDialogView view)
    {
        _view = view;
    }
}
