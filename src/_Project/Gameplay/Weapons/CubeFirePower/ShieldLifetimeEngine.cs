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
        WeaponNode3 obj = node as WeaponNode3;
        WeaponStatsData weaponStatsData = xzf[EntityDescriptorFactory.ajeu(ItemCategory.ShieldModule, ItemSize.Medium)];
        ApplyShieldLifetime(obj, weaponStatsData);
    }

    public void Remove(INode node)
    {
    }

    private void ApplyShieldLifetime(WeaponNode3 weaponNode, WeaponStatsData statsData)
    {
        weaponNode.weaponBody.__n2570784fdd911b0d132305bf(statsData.shieldLifetime);
    }
}
