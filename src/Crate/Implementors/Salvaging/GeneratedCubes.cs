// The cube GameObjects spawned for the crate being opened.
internal sealed class GeneratedCubes : CrateCubeSlots
{
}
