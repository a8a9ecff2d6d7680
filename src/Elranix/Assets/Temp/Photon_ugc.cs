using System;

using Mothership;

using Svelto.Context;
using Svelto.IoC;

internal sealed class WorldSwitchCoordinator : ContextBehaviour, IWaitForFrameworkDestruction, IDependenciesInjectedListener
{
    public WorldSwitchCoordinator() {}

    public void OnDependenciesInjected()
    {
        this.arhd.__nb669a32d1702942c254a6b33(new Action<WorldSwitchMode>(this.OnWorldSwitching));
        this.fjl = this.flj();
        this.arhf.AddChunkDamageListener(new Action<ChunkDamageEvent>(this.OnChunkDamage));
        this.arhl.AddEntityDiedListener(new Action<EntityDiedEvent>(this.OnEntityDied));
    }

    public void OnFrameworkDestroyed()
    {
        this.arhd.__n8205b2ae7aa8a80a0a6be5dc(new Action<WorldSwitchMode>(this.OnWorldSwitching));
        this.fjl = null;
        this.arhf.RemoveChunkDamageListener(new Action<ChunkDamageEvent>(this.OnChunkDamage));
        this.arhl.RemoveEntityDiedListener(new Action<EntityDiedEvent>(this.OnEntityDied));
    }

    private void OnWorldSwitching(WorldSwitchMode mode)
    {
        this.arhd.__n5899575f1467660b8d73c3d2().Add(this.fli());
    }

    private void OnEntityDied(EntityDiedEvent deathEvent)
    {
        if (this.arhh.IsLocalPlayer(Simulation.Hardware.Weapons.TargetType.Player, deathEvent.targetId))
        {
            this.arhm.afvs();
        }
    }

    private void OnChunkDamage(ChunkDamageEvent damageEvent)
    {
        if (damageEvent.adgr)
        {
            uint amount = this.arhm.afvt(damageEvent.adgn, damageEvent.adgu);
            if (amount > 0u)
            {
                this.fjl.SetParameters(damageEvent.adgn, damageEvent.playerHit, amount, BuildModeType.Recon);
                this.fjl.Execute();
            }
            if (damageEvent.adgs)
            {
                this.arhm.afvu();
            }
        }
    }

    [Inject] internal WorldSwitchInfo arhd { private get; set; }

    [Inject] internal EventDispatcher arhf { private get; set; }

    [Inject] internal ColliderSource arhh { private get; set; }

    [Inject] internal WeaponService arhl { private get; set; }

    [Inject] internal ReconStreak arhm { private get; set; }

    [Inject] internal ModelFactory Models { private get; set; }

    private AwardClockCyclesCommand fjl;

    private AwardClockCyclesCommand flj()
    {
        return this.Models.CreateModel();
    }

    // The streak does not carry into the next world.
    private Action fli()
    {
        return this.arhm.afvs;
    }
}
