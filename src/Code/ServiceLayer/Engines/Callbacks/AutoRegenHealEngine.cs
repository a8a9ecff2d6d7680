/*
 * Regenerates health of tracked AI agent nodes by sending heal commands for randomly picked
 * spawned segments. Spawn, death and chunk-damage listeners update each agent's heal component.
 * Death stamps a respawn time, spawn turns auto heal off, and damage schedules it after a delay,
 * with a rate derived from current health. Tick then picks, per agent, between a linear recharge
 * in the post-respawn window and the scheduled auto heal. Timing settings come from two service
 * requests issued after injection, and the listeners are removed when the framework is destroyed.
 */
using System.Collections.Generic;
using Simulation.Hardware.Weapons;
using Simulation.SinglePlayer;
using Svelto.Context;
using Svelto.DataStructures;
using Svelto.ECS;
using Svelto.IoC;
using Svelto.ServiceLayer;
using Svelto.Ticker;

internal sealed class AutoRegenHealEngine : INodesEngine, IWaitForFrameworkDestruction, IDependenciesInjectedListener, INodeEngine<INode>, ITickable
{
    public void OnDependenciesInjected()
    {
        GameEventBus.AddEntityDiedListener(_shieldDeath);
        EventDispatcher.AddChunkDamageListener(_enemyDamageShield);
        EventDispatcher.AddSpawnListener(_shieldSpawn);

        // One command runner and one data object are built once and reused for every heal this
        // engine sends.
        _healRequestExecutor = CommandFactory.Build<HealCommandRunner>();
        _addSingleShieldHealRequest = new FireCommandData();
        // Until these answer callbacks run, _shieldSettings and the two timing fields keep their
        // default values, so any window computed from them is zero.
        AutoRegenSettingsRequest bGetShieldSettingsService = RequestFactory.Create<AutoRegenSettingsRequest>();
        bGetShieldSettingsService.SetAnswer(
            new ServiceAnswer<AutoRegenHealthSettingsData>(
                settings =>
                {
                    _shieldSettings = settings;
                }));
        bGetShieldSettingsService.Execute();
        PlayerStatsRequest bGetNewShieldSettingsService = RequestFactory.Create<PlayerStatsRequest>();
        bGetNewShieldSettingsService.SetAnswer(
            new ServiceAnswer<PlayerStatsData>(
                settings =>
                {
                    // These timings drive Tick's respawn window and linear recharge rate, while
                    // the damage handler reads _shieldSettings instead.
                    _secondsToWaitForShield = settings.GetAutoRegenSettings().secondsToWaitForHeal;
                    _secondsToFullShieldCharge = settings.GetAutoRegenSettings().secondsToFullHeal;
                }));
        bGetNewShieldSettingsService.Execute();
    }

    public void OnFrameworkDestroyed()
    {
        GameEventBus.RemoveEntityDiedListener(_shieldDeath);
        EventDispatcher.RemoveChunkDamageListener(_enemyDamageShield);
        EventDispatcher.RemoveSpawnListener(_shieldSpawn);
    }

    public System.Type[] AcceptedNodes()
    {
        return new[] { typeof(AIAgentDataComponentsNode), typeof(PlayerTargetNode) };
    }

    public void Add(Svelto.ECS.INode pNode)
    {
        AIAgentDataComponentsNode aiAgentDataComponentsNode = pNode as AIAgentDataComponentsNode;
        if (aiAgentDataComponentsNode != null)
        {
            _aiAgentDataComponentsNodes.Add(aiAgentDataComponentsNode);
            // Keyed by playerId. Dictionary.Add throws if a second node with the same playerId
            // arrives before the first is removed.
            _shieldDataComponentsByMachineID.Add(aiAgentDataComponentsNode.aiBotIdData.playerId, aiAgentDataComponentsNode.autoRegenHealDataComponent);
        }
        else
        {
            PlayerTargetNode playerTargetNode = pNode as PlayerTargetNode;
            if (playerTargetNode != null)
            {
                _playerTargetNode = playerTargetNode;
            }
        }
    }

    public void Remove(Svelto.ECS.INode pNode)
    {
        AIAgentDataComponentsNode aiAgentDataComponentsNode = pNode as AIAgentDataComponentsNode;
        if (aiAgentDataComponentsNode != null)
        {
            _aiAgentDataComponentsNodes.UnorderredRemove(aiAgentDataComponentsNode);
            _shieldDataComponentsByMachineID.Remove(aiAgentDataComponentsNode.aiBotIdData.playerId);
        }
        else
        {
            PlayerTargetNode playerTargetNode = pNode as PlayerTargetNode;
            if (playerTargetNode != null)
            {
                // Removing any PlayerTargetNode clears the reference, whichever node was stored.
                _playerTargetNode = null;
            }
        }
    }

    public void Tick(float deltaSec)
    {
        // _totalTime is the engine's own clock, the sum of tick deltas; respawnTime and
        // startAutoHealTime are stamped against it.
        _totalTime += deltaSec;
        for (int i = _aiAgentDataComponentsNodes.Count - 1; i >= 0; i--)
        {
            AIAgentDataComponentsNode aiAgentDataComponentsNode = _aiAgentDataComponentsNodes[i];
            IAutoRegenHealDataComponent shieldData = aiAgentDataComponentsNode.autoRegenHealDataComponent;
            // Within _secondsToWaitForShield of the last death, the agent gets linear recharge
            // unless it is already at its shield limit. Example: death at 20 s, a wait of 5 s and
            // a clock of 23 s give 3 < 5, so this branch runs.
            if (_totalTime - shieldData.respawnTime < _secondsToWaitForShield)
            {
                if (PlayerStats.IsTargetAtShieldLimit(Simulation.Hardware.Weapons.TargetType.Player, aiAgentDataComponentsNode.aiBotIdData.playerId))
                {
                    continue;
                }
                ShieldLinearRecharge(aiAgentDataComponentsNode, deltaSec);
            }
            else if (shieldData.startAutoHealTime <= _totalTime)
            {
                if (PlayerStats.IsTargetAtShieldLimit(Simulation.Hardware.Weapons.TargetType.Player, aiAgentDataComponentsNode.aiBotIdData.playerId))
                {
                    // Reaching the limit parks the timer at float.MaxValue, so healing stays off
                    // until the next damage event reschedules it.
                    shieldData.startAutoHealTime = float.MaxValue;
                    continue;
                }
                // Rounding up means any positive rate heals at least one point per tick, and the
                // result is then capped at current health. Example: a rate of 100/s and a delta of
                // 0.016 s give ceil(1.6) = 2.
                int totalHeal = (int)System.Math.Ceiling(shieldData.autoHealRate * deltaSec);
                totalHeal = System.Math.Min(totalHeal, (int)PlayerStats.GetHealthOfTarget(Simulation.Hardware.Weapons.TargetType.Player, aiAgentDataComponentsNode.aiBotIdData.playerId));
                // _healingSegments is a shared buffer, cleared before each fill so segments picked
                // for another agent are not resent.
                _healingSegments.Clear();
                int machineID = aiAgentDataComponentsNode.aiBotIdData.machineId;
                // The segment request is also clamped to 100000 before the random pick.
                TargetFinder.PopSpawnedSegmentsAmongRandom(machineID, totalHeal > 100000 ? 100000 : totalHeal, ref _healingSegments);
                if (_healingSegments.Count > 0)
                {
                    _addSingleShieldHealRequest.SetData(machineID, _healingSegments, Simulation.Hardware.Weapons.TargetType.Player);
                    _healRequestExecutor.Inject(_addSingleShieldHealRequest);
                    _healRequestExecutor.Execute();
                }
            }
        }
    }

    /// <summary>
    /// Heals at current health divided by _secondsToFullShieldCharge per second, so the rate
    /// follows the health value at each tick. Example: 600 health, a full charge of 10 s and a
    /// delta of 0.05 s give ceil(3) = 3 points, capped at current health.
    /// </summary>
    void ShieldLinearRecharge(AIAgentDataComponentsNode ship, float deltaSec)
    {
        float currentShield = PlayerStats.GetHealthOfTarget(Simulation.Hardware.Weapons.TargetType.Player, ship.aiBotIdData.playerId);
        float percent = currentShield / _secondsToFullShieldCharge;
        int totalHeal = (int)System.Math.Ceiling(percent * deltaSec);
        totalHeal = System.Math.Min(totalHeal, (int)PlayerStats.GetHealthOfTarget(Simulation.Hardware.Weapons.TargetType.Player, ship.aiBotIdData.playerId));
        _healingSegments.Clear();
        int machineID = ship.aiBotIdData.machineId;
        TargetFinder.PopSpawnedSegmentsAmongRandom(machineID, totalHeal > 100000 ? 100000 : totalHeal, ref _healingSegments);
        if (_healingSegments.Count > 0)
        {
            _addSingleShieldHealRequest.SetData(machineID, _healingSegments, Simulation.Hardware.Weapons.TargetType.Player);
            _healRequestExecutor.Inject(_addSingleShieldHealRequest);
            _healRequestExecutor.Execute();
        }
    }

    void _enemyDamageShield(ChunkDamageEvent pEnemyShieldDamagedEventData)
    {
        // Damage to players this engine does not track is ignored.
        if (!_shieldDataComponentsByMachineID.ContainsKey(pEnemyShieldDamagedEventData.playerHit))
            return;

        IAutoRegenHealDataComponent shieldDataComponent = _shieldDataComponentsByMachineID[pEnemyShieldDamagedEventData.playerHit];
        // Each hit restarts the wait, so healing starts only after secondsToWaitForHeal seconds
        // with no damage. Its rate is fixed from health at the moment of the hit. Example: 500
        // health and a secondsToFullHeal of 5 give 100 per second.
        shieldDataComponent.startAutoHealTime = _totalTime + _shieldSettings.secondsToWaitForHeal;
        float currentShield = PlayerStats.GetHealthOfTarget(Simulation.Hardware.Weapons.TargetType.Player, pEnemyShieldDamagedEventData.playerHit);
        shieldDataComponent.autoHealRate = currentShield / _shieldSettings.secondsToFullHeal;
    }

    void _shieldSpawn(int aiBotIdMachineID)
    {
        if (!_shieldDataComponentsByMachineID.ContainsKey(aiBotIdMachineID))
            return;

        IAutoRegenHealDataComponent shieldDataComponent = _shieldDataComponentsByMachineID[aiBotIdMachineID];
        // A fresh spawn turns auto heal off until the first damage schedules it.
        shieldDataComponent.startAutoHealTime = float.MaxValue;
    }

    void _shieldDeath(EntityDiedEvent diedEvent)
    {
        if (_shieldDataComponentsByMachineID.ContainsKey(diedEvent.targetId))
        {
            var shieldData = _shieldDataComponentsByMachineID[diedEvent.targetId];
            // Stamps the death time that opens Tick's linear recharge window.
            shieldData.respawnTime = _totalTime;
        }
    }

    readonly FasterList<AIAgentDataComponentsNode> _aiAgentDataComponentsNodes = new FasterList<AIAgentDataComponentsNode>();
    /// <summary>
    /// Holds the same heal components as the list, for lookups by the id each event carries.
    /// </summary>
    readonly Dictionary<int, IAutoRegenHealDataComponent> _shieldDataComponentsByMachineID = new Dictionary<int, IAutoRegenHealDataComponent>();

    AutoRegenHealthSettingsData _shieldSettings;
    float _totalTime;
    PlayerTargetNode _playerTargetNode;
    List<BlockData> _healingSegments = new List<BlockData>(128);
    HealCommandRunner _healRequestExecutor;
    FireCommandData _addSingleShieldHealRequest;
    float _secondsToWaitForShield;

    float _secondsToFullShieldCharge;

    [Inject]
    public EventDispatcher EventDispatcher
    { private get; set; }

    [Inject]
    public TargetFinder TargetFinder
    { private get; set; }

    [Inject]
    public PlayerStats2 PlayerStats
    { private get; set; }

    [Inject]
    public ICommandBuilder CommandFactory
    { private get; set; }

    [Inject]
    public IServiceRequestFactory RequestFactory
    { private get; set; }

    [Inject]
    public WeaponService GameEventBus
    { private get; set; }
}
