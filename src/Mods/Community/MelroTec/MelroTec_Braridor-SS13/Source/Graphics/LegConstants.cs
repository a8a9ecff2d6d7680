internal static class LegConstants
{
    // Layer mask of the ground that legs and ground checks cast against: the Default layer.
    internal const int abdw = 1 << 0;
}
