/// <summary>
/// Mutable value pair of two strings, first and second, both null by default.
/// </summary>
internal struct TextPair
{
    public string First;

    public string Second;
}
