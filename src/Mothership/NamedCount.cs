/// <summary>
/// A mutable pair of a text name and an integer value.
/// </summary>
internal sealed class NamedCount
{
    public string Name;
    public int Value;
}
