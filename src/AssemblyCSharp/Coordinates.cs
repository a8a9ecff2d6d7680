/// <summary>
/// Mutable value pair of two integer components, X and Y, which default to zero.
/// </summary>
internal struct Coordinates
{
    public int X;

    public int Y;
}
