/// <summary>
/// Mutable holder for one flag that starts true until cleared.
/// </summary>
internal sealed class ToggleState
{
    public bool isEnabled = true;
}
