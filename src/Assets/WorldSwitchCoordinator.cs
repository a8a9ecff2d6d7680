/*
 * Ties a recon streak to battle events: damage shot by the local player awards clock cycles
 * computed by the streak, destroying a machine adds a kill, and the local player's death or a
 * world switch resets it. Listeners are registered after injection and removed on framework
 * destruction.
 */
using System;

using Mothership;

using Svelto.Context;
using Svelto.IoC;

internal sealed class WorldSwitchCoordinator : ContextBehaviour, IWaitForFrameworkDestruction, IDependenciesInjectedListener
{
    public WorldSwitchCoordinator() {}

    public void OnDependenciesInjected()
    {
        this.WorldSwitch.AddSwitchListener(new Action<WorldSwitchMode>(this.OnWorldSwitching));
        this.awardCommand = this.CreateAwardCommand();
        this.EventDispatcher.AddChunkDamageListener(new Action<ChunkDamageEvent>(this.OnChunkDamage));
        this.MachineEvents.AddEntityDiedListener(new Action<EntityDiedEvent>(this.OnEntityDied));
    }

    public void OnFrameworkDestroyed()
    {
        // Removal uses new delegates, which compare equal to the registered ones because they wrap
        // the same instance and method.
        this.WorldSwitch.RemoveSwitchListener(new Action<WorldSwitchMode>(this.OnWorldSwitching));
        this.awardCommand = null;
        this.EventDispatcher.RemoveChunkDamageListener(new Action<ChunkDamageEvent>(this.OnChunkDamage));
        this.MachineEvents.RemoveEntityDiedListener(new Action<EntityDiedEvent>(this.OnEntityDied));
    }

    private void OnWorldSwitching(WorldSwitchMode mode)
    {
        // Every switch adds another reset action to the list run before the switch.
        this.WorldSwitch.GetBeforeSwitchActions().Add(this.GetStreakReset());
    }

    private void OnEntityDied(EntityDiedEvent deathEvent)
    {
        if (this.Players.IsLocalPlayer(Simulation.Hardware.Weapons.TargetType.Player, deathEvent.targetId))
        {
            this.ReconStreak.Reset();
        }
    }

    private void OnChunkDamage(ChunkDamageEvent damageEvent)
    {
        if (damageEvent.shotByLocalPlayer)
        {
            uint amount = this.ReconStreak.GetClockCycles(damageEvent.shooterId, damageEvent.damage);
            // Zero cycles means no award; the cached command is reused, with fresh parameters set
            // before each Execute.
            if (amount > 0u)
            {
                this.awardCommand.SetParameters(damageEvent.shooterId, damageEvent.playerHit, amount, BuildModeType.Recon);
                this.awardCommand.Execute();
            }
            // The kill is added after the award, so this hit's cycles are computed without it.
            if (damageEvent.machineDestroyed)
            {
                this.ReconStreak.AddKill();
            }
        }
    }

    [Inject] internal WorldSwitchInfo WorldSwitch { private get; set; }

    [Inject] internal EventDispatcher EventDispatcher { private get; set; }

    [Inject] internal ColliderSource Players { private get; set; }

    [Inject] internal WeaponService MachineEvents { private get; set; }

    [Inject] internal ReconStreak ReconStreak { private get; set; }

    [Inject] internal ModelFactory Models { private get; set; }

    private AwardClockCyclesCommand awardCommand;

    private AwardClockCyclesCommand CreateAwardCommand()
    {
        return this.Models.CreateAwardCommand();
    }

    // The streak does not carry into the next world.
    private Action GetStreakReset()
    {
        // The returned delegate is bound to the streak instance injected at the time of the call.
        return this.ReconStreak.Reset;
    }
}
