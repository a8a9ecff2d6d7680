/// <summary>
/// Stores the given array itself rather than a copy, and its elements stay writable.
/// </summary>
sealed class SpawnPointIndices
{
    public readonly int[] indices;

    public SpawnPointIndices(int[] indices)
    {
        this.indices = indices;
    }
}
