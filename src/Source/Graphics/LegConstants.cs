/// <summary>
/// GroundLayerMask is a bit mask. The layer constants are layer indices, which must be shifted (1
/// &lt;&lt; layer) to be used as a cast mask.
/// </summary>
internal static class LegConstants
{
    // Layer mask of the ground that legs and ground checks cast against: the Default layer.
    internal const int GroundLayerMask = 1 << 0;

    // The ground an AI bot's legs stand on.
    internal const int Default = GroundLayerMask;

    // Layers: the machines' cubes, and the one casts pass through (Unity's Ignore Raycast).
    internal const int MachineCubeLayer = 8;
    internal const int IgnoreRaycastLayer = 2;
}
