/*
 * For each WeaponNode3 added, reads the weapon stats stored under the medium shield module's item
 * id. It then sets that value as the weapon body's shield lifetime. Remove does nothing.
 */
using Svelto.ECS;

internal sealed class ShieldLifetimeEngine : BaseEngine, IEngine, INodesEngine, INodeEngine<INode>
{
    public ShieldLifetimeEngine() : base()
    {
    }

    public System.Type[] AcceptedNodes()
    {
        return new System.Type[]
        {
           typeof(WeaponNode3)
        };
    }

    public void Add(INode node)
    {
        // AcceptedNodes limits incoming nodes to WeaponNode3, which keeps this as-cast from
        // yielding null.
        WeaponNode3 obj = node as WeaponNode3;
        // Every node gets the medium shield module's lifetime, whatever item the node itself
        // represents.
        WeaponStatsData weaponStatsData = WeaponStats[EntityDescriptorFactory.GetItemId(ItemCategory.ShieldModule, ItemSize.Medium)];
        ApplyShieldLifetime(obj, weaponStatsData);
    }

    public void Remove(INode node)
    {
    }

    private void ApplyShieldLifetime(WeaponNode3 weaponNode, WeaponStatsData statsData)
    {
        weaponNode.weaponBody.SetShieldLifetime(statsData.shieldLifetime);
    }
}
