partial struct TypedValue
{
    ViewEventType kind;
    object value;

    /// <summary>
    /// The value defaults to null, so an event can carry only a kind.
    /// </summary>
    public TypedValue(ViewEventType kind, object value = null)
    {
        this.kind = kind;
        this.value = value;
    }

    public ViewEventType GetKind()
    {
        return kind;
    }

    public string GetValueString()
    {
        // Needs a non-null value, because ToString is called on it directly.
        return value.ToString();
    }

    public bnh GetValueAsBnh()
    {
        // The `as` cast returns null, rather than throwing, when the value is not a bnh.
        return value as bnh;
    }

    public ChannelInfo GetValueAsChannel()
    {
        return value as ChannelInfo;
    }
}
