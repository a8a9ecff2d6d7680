/// <summary>
/// Mutable value type pairing an unsigned 32-bit number with a boolean flag.
/// </summary>
internal struct FlaggedValue
{
    public uint Value;

    public bool Flag;

    public FlaggedValue(uint value)
    {
        Value = value;
        // Omitting the flag yields false, matching a default-constructed FlaggedValue.
        Flag = false;
    }

    public FlaggedValue(uint value, bool flag)
    {
        Value = value;
        Flag = flag;
    }
}
