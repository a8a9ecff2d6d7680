/*
 * Immutable record of an id, a name and a level; the setters are private and run only in the
 * constructor, so callers can only read the values.
 */
using Mothership.Garage.Thumbnail;

internal sealed class SlotEntry
{
    private int id;

    private string name;

    private int level;

    public SlotEntry(int id, string name, int level)
    {
        this.SetId(id);
        this.SetName(name);
        this.SetLevel(level);
    }

    private void SetId(int value)
    {
        this.id = value;
    }

    public int GetId()
    {
        return this.id;
    }

    private void SetName(string value)
    {
        this.name = value;
    }

    public string GetName()
    {
        return this.name;
    }

    private void SetLevel(int value)
    {
        this.level = value;
    }

    public int GetLevel()
    {
        return this.level;
    }
}
