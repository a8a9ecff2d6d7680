/*
 * Copies weapon stats into the components of each PlayerNode2 as the entity database adds it. Add
 * gets the item id from the node's item descriptor and looks up a WeaponStatsData.
 * SetupWeaponStats then fills accuracy, projectile speed, range and damage, then mana cost, then
 * cooldown, then the smart-rotation settings. The cooldown step ends by dispatching the item
 * descriptor, so listeners run after those values are written. Remove does nothing, so values
 * written in Add stay on the components.
 */
using System;
using Svelto.ECS;

sealed class WeaponStatsEngine3 : BaseEngine, INodesEngine, IQueryableNodeEngine
{
    /// <summary>
    /// Set through the write-only nodesDB property and read back by GetNodeDB. It stays null until
    /// the framework assigns it.
    /// </summary>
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
        // PlayerNode2 is the only type listed, which is why Add casts the incoming node to that
        // type.
        return new Type[] { typeof(PlayerNode2) };
    }

    public void Add(INode obj)
    {
        var node = obj as PlayerNode2;
        // The stats are keyed by the id EntityDescriptorFactory computes from the descriptor. The
        // lookup runs again on every Add, so each added node gets its own copy of the values.
        var stats = WeaponStats[EntityDescriptorFactory.GetItemId(node.itemComponent.itemDescriptor)];
        SetupWeaponStats(node, stats);
    }

    public void Remove(INode obj)
    {
   
    }

    private void SetupWeaponStats(PlayerNode2 node, WeaponStatsData stats)
    {
        // The descriptor is read before any setup runs and is kept in a local. SetupCooldown needs
        // it as its last argument so it can dispatch it.
        ItemDescriptor itemDescriptor = node.itemComponent.itemDescriptor;

        SetupWeaponValues(node, stats);
        IFloatProperty manaComponent = node.manaComponent;
        SetupManaCost(manaComponent, stats);
        IItemStats cooldownComponent = node.cooldownComponent;
        SetupCooldown(cooldownComponent, stats, itemDescriptor);
        // The three smart-rotation values are written straight from the stats, without a helper
        // method.
        node.smartRotationComponent.SetSmartRotationCooldown(stats.smartRotationCooldown);
        node.smartRotationComponent.SetSmartRotationExtraCooldownTime(stats.smartRotationExtraCooldownTime);
        node.smartRotationComponent.SetSmartRotationMaxStacks(stats.smartRotationMaxStacks);
    }

    private void SetupWeaponValues(
        PlayerNode2 node,
        WeaponStatsData stats)
    {
        WeaponAccuracy accuracyComponent = node.accuracyComponent;
        WeaponProjectileSpeed projectileComponent = node.projectileComponent;
        OwnerPart rangeComponent = node.rangeComponent;
        IStatsModifiers damageComponent = node.damageComponent;

        SetupAccuracy(accuracyComponent, stats);
        SetupProjectileSpeed(projectileComponent, stats);
        SetupRange(rangeComponent, stats);
        SetupDamage(damageComponent, stats);
    }

    private void SetupAccuracy(
        WeaponAccuracy component,
        WeaponStatsData stats)
    {
        component.SetBaseInaccuracy(stats.baseInaccuracy);
        component.SetBaseAirInaccuracy(stats.baseAirIncaauracy);
        component.SetMovementInaccuracy(stats.movementInaccuracy);
        component.SetMovementMaxThresholdSpeed(stats.movementMaxThresholdSpeed);
        component.SetGunRotationThresholdSlow(stats.gunRotationThresholdSlow);
        component.SetMovementInaccuracyDecayTime(stats.movementInaccuracyDecayTime);
        component.SetSlowRotationInaccuracyDecayTime(stats.slowRotationInaccuracyDecayTime);
        component.SetQuickRotationInaccuracyDecayTime(stats.quickRotationInaccuracyDecayTime);
        component.SetMovementInaccuracyRecoveryTime(stats.movementInaccuracyRecoveryTime);
        component.SetRepeatFireInaccuracyTotalDegrees(stats.repeatFireInaccuracyTotalDegrees);
        component.SetRepeatFireInaccuracyDecayTime(stats.repeatFireInaccuracyDecayTime);
        component.SetRepeatFireInaccuracyRecoveryTime(stats.repeatFireInaccuracyRecoveryTime);
        component.SetFireInstantAccuracyDecayDegrees(stats.fireInstantAccuracyDecayDegrees);
        component.SetAccuracyNonRecoverTime(stats.accuracyNonRecoverTime);
        component.SetAccuracyDecayTime(stats.accuracyDecayTime);
    }

    private void SetupProjectileSpeed(
        WeaponProjectileSpeed component,
        WeaponStatsData stats)
    {
        component.SetProjectileSpeed(stats.projectileSpeed);
    }

    private void SetupRange(
        OwnerPart component,
        WeaponStatsData stats)
    {
        // The projectile range from the stats becomes the owner part's maximum range.
        component.maxRange = stats.projectileRange;
    }

    private void SetupDamage(
        IStatsModifiers component,
        WeaponStatsData stats)
    {
        component.SetDamage(stats.damageInflicted);
        component.SetProtoniumDamageScale(stats.protoniumDamageScale);
        // The fourth modifier gets the same protonium damage scale that the line above passes to
        // SetProtoniumDamageScale.
        component.SetFourthModifier(stats.protoniumDamageScale);
        component.SetShieldDamageScale(stats.shieldDamageScale);
        // The second and third modifiers are set to 1f on every setup, whatever the stats contain.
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
        // The descriptor is passed by ref as this method's own parameter. If a listener replaces
        // it, only this local changes, not node.itemComponent. The dispatch comes after the
        // cooldown and group-fire scales are set, so listeners see the new values.
        component.GetDescriptorDispatcher().Dispatch(ref itemDescriptor);
    }
}
