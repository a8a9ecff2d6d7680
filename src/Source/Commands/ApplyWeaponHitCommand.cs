/*
 * Plays a player sound from the hit's timer and registers the hit with the hit log, using the
 * object passed to Inject.
 */
using Simulation.Hardware.Weapons;
using Svelto.Command;
using Svelto.Command.Dispatcher;
using Svelto.IoC;

sealed class ApplyWeaponHitCommand : ICommand, IInjectableCommand, IInjectableCommand<object>
{
	[Inject] public HitLogService HitLog  { private get; set; }
	[Inject] public AudioService Audio    { private get; set; }

	public ICommand Inject(object additionalParams)
	{
		// Inject must receive a WeaponConvertCommand before Execute; any other object makes the
		// `as` cast leave _hit null.
		_hit = additionalParams as WeaponConvertCommand;
		return this;
	}

	public void Execute()
	{
        // The third argument is twice the timer, e.g. a timer of 3 gives 3 and 6.
        Audio.Play(TargetType.Player, _hit.timer, _hit.timer * 2);
        HitLog.Register(_hit);
    }

	WeaponConvertCommand _hit;
}
