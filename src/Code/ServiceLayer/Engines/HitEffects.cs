internal sealed class HitEffects
{
}
