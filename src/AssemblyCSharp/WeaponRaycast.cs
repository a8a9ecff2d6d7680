internal sealed class WeaponRaycast
{
}
