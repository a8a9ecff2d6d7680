/// <summary>
/// Stores an index and a selected flag behind plain getters and setters, with no check linking
/// them.
/// </summary>
internal class SelectionState
{
    private int index;
    private bool selected;

    public int GetIndex()
    {
        return index;
    }

    public void SetIndex(int value)
    {
        index = value;
    }

    public bool GetSelected()
    {
        return selected;
    }

    public void SetSelected(bool value)
    {
        selected = value;
    }
}
