/// <summary>
/// Data node holding a single float amount that callers can read and overwrite freely.
/// </summary>
internal sealed class AmountHolder : DataNode
{
    private float amount;

    public AmountHolder() {}

    public float Amount
    {
        get
        {
            return this.amount;
        }
        set
        {
            this.amount = value;
        }
    }
}
