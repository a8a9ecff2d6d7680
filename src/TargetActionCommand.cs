using Simulation.Hardware.Weapons;
using Svelto.Command;
using Svelto.IoC;

/// <summary>
/// Handles a weapon-target notification for the local player only. Inject takes the target, and
/// Execute checks whether the target's player id is the local player's. If it is, the entity death
/// is dispatched through the weapon service.
/// </summary>
sealed class TargetActionCommand: ICommand, Svelto.Command.Dispatcher.IInjectableCommand, Svelto.Command.IInjectableCommand<object>
{
    internal WeaponTarget target;
    ColliderSource targeting;
    WeaponService weapons;

    [Inject]
    internal ColliderSource Targeting
    {
        private get { return targeting; }
        set { targeting = value; }
    }

    [Inject]
    internal WeaponService Weapons
    {
        private get { return weapons; }
        set { weapons = value; }
    }

    public ICommand Inject(object value)
    {
        // Any value that isn't a WeaponTarget leaves target null.
        target = value as WeaponTarget;
        return this;
    }
    
    public void Execute()
    {
        // Targets of other players are ignored.
        if (!Targeting.IsLocalPlayer(TargetType.Player, target.playerId))
            return;
        Weapons.DispatchEntityDied(target.playerId);
    }
}
