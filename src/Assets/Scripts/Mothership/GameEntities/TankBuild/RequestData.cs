/// <summary>
/// Immutable bundle of a request's name, description and RequestKind, fixed at construction.
/// </summary>
internal struct RequestData
{
    public readonly string name;
    public readonly string description;
    public readonly RequestKind kind;

    public RequestData(string name, string description, RequestKind kind)
    {
        this.name = name;
        this.description = description;
        this.kind = kind;
    }
}
