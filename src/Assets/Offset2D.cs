#region Struct declaration


/// <summary>
/// Plain pair of float x and y components, set together by the constructor.
/// </summary>
internal struct Offset2D
{
    public float x;

    public float y;

    public Offset2D(float x, float y)
    {
        this.x = x;
        this.y = y;
    }
}

#endregion
