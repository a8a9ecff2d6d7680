using System;
using Svelto.ECS;

sealed class WeaponStatsEngine3 : BaseEngine, INodesEngine, IQueryableNodeEngine
{
    IEngineNodeDB nodeDB;

    public IEngineNodeDB GetNodeDB()
    {
        return nodeDB;
    }

    public IEngineNodeDB nodesDB
    {
        set
        {
            nodeDB = value;
        }
    }

    public Type[] AcceptedNodes()
    {
        return new Type[] { typeof(PlayerNode2) };
    }

    public void Add(INode obj)
    {
        var node = obj as PlayerNode2;
        var stats = xzf[EntityDescriptorFactory.ajeu(node.xxi.itemDescriptor)];
        SetupWeaponStats(node, stats);
    }

    public void Remove(INode obj)
    {
   
    }

    private void SetupWeaponStats(PlayerNode2 node, WeaponStatsData stats)
    {
        ItemDescriptor itemDescriptor = node.xxi.itemDescriptor;

        SetupWeaponValues(node, stats);
        IFloatProperty manaComponent = node.xxk;
        SetupManaCost(manaComponent, stats);
        IItemStats cooldownComponent = node.xxl;
        SetupCooldown(cooldownComponent, stats, itemDescriptor);
        node.xxm.__n2467bb673ff433b464c84360(stats.smartRotationCooldown);
        node.xxm.__n6e6496aabd83370f505475b3(stats.smartRotationExtraCooldownTime);
        node.xxm.__nb0fbd66221e5dafd17910ed2(stats.smartRotationMaxStacks);
    }

    private void SetupWeaponValues(
        PlayerNode2 node,
        WeaponStatsData stats)
    {
        en accuracyComponent = node.xxo;
        brn projectileComponent = node.xxq;
        OwnerPart rangeComponent = node.xxp;
        IStatsModifiers damageComponent = node.xxn;

        SetupAccuracy(accuracyComponent, stats);
        SetupProjectileSpeed(projectileComponent, stats);
        SetupRange(rangeComponent, stats);
        SetupDamage(damageComponent, stats);
    }

    private void SetupAccuracy(
        en component,
        WeaponStatsData stats)
    {
        component.__nd5fe575d71d9084858095bb2(stats.baseInaccuracy);
        component.__n1d50a020b52de298d658aa8e(stats.baseAirIncaauracy);
        component.__n62f1da03a50d2ab7f47f8af7(stats.movementInaccuracy);
        component.__naee98cf7679892e380b4ffbc(stats.movementMaxThresholdSpeed);
        component.__n2216c27dc8f01285f8aa0e1d(stats.gunRotationThresholdSlow);
        component.__nd6526d8dbaac1b8d01faa8d3(stats.movementInaccuracyDecayTime);
        component.__n9fb4776120b8e13735029d5d(stats.slowRotationInaccuracyDecayTime);
        component.__n074c39b193d6db82b066daea(stats.quickRotationInaccuracyDecayTime);
        component.__n39abf6774d14aeb7dbb4e0eb(stats.movementInaccuracyRecoveryTime);
        component.__n609718f96063938975975f5b(stats.repeatFireInaccuracyTotalDegrees);
        component.__nd8605c381f297fc26e1d269e(stats.repeatFireInaccuracyDecayTime);
        component.__ndb4c64d5ddc91be2c4698e7d(stats.repeatFireInaccuracyRecoveryTime);
        component.__ne79f0d6641151cc9c94e3b0a(stats.fireInstantAccuracyDecayDegrees);
        component.__n63b6e96d1347ada0124196db(stats.accuracyNonRecoverTime);
        component.__n7676f6df9a14b7a123adb38e(stats.accuracyDecayTime);
    }

    private void SetupProjectileSpeed(
        brn component,
        WeaponStatsData stats)
    {
        component.__n52341c728fd674d18010b9e8(stats.projectileSpeed);
    }

    private void SetupRange(
        OwnerPart component,
        WeaponStatsData stats)
    {
        component.maxRange = stats.projectileRange;
    }

    private void SetupDamage(
        IStatsModifiers component,
        WeaponStatsData stats)
    {
        component.SetDamage(stats.damageInflicted);
        component.SetProtoniumDamageScale(stats.protoniumDamageScale);
        component.SetFourthModifier(stats.protoniumDamageScale);
        component.SetShieldDamageScale(stats.shieldDamageScale);
        component.SetSecondModifier(1f);
        component.SetThirdModifier(1f);
    }

    private void SetupManaCost(
        IFloatProperty component,
        WeaponStatsData stats)
    {
        component.SetManaCost(stats.manaCost);
    }

    private void SetupCooldown(
        IItemStats component,
        WeaponStatsData stats,
        ItemDescriptor itemDescriptor)
    {
        component.SetCooldown(stats.cooldownBetweenShots);
        component.SetGroupFireScales(stats.groupFireScales);
        component.GetDescriptorDispatcher().Dispatch(ref itemDescriptor);
    }
}
