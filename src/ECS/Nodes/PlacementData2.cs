/// <summary>
/// Weapon node that adds a projectile-count component and an abn face-data field.
/// </summary>
sealed class PlacementData2 : WeaponNode
{
    public IProjectileCount  projectileCount;
    public abn faceData;
}
