/*
 * Immutable pair of an active flag and a status text; the private setters are called only from the
 * constructor, so values never change after construction.
 */
using Svelto.Command;
using Svelto.IoC;

internal sealed class PlayerStatus
{
    private bool isActive;

    private string statusText;

    public PlayerStatus(bool isActive, string statusText)
    {
        this.SetActive(isActive);
        this.SetStatusText(statusText);
    }

    public bool IsActive()
    {
        return this.isActive;
    }

    private void SetActive(bool value)
    {
        this.isActive = value;
    }

    public string GetStatusText()
    {
        return this.statusText;
    }

    private void SetStatusText(string value)
    {
        this.statusText = value;
    }
}
