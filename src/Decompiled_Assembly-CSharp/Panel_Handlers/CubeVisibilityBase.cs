internal abstract class CubeVisibilityBase
{
}
