using Simulation.Hardware.Weapons;
using Svelto.Command;
using Svelto.Command.Dispatcher;
using Svelto.IoC;

sealed class ApplyWeaponHitCommand : ICommand, IInjectableCommand, IInjectableCommand<object>
{
	[Inject] public HitLogService HitLog  { private get; set; }
	[Inject] public AudioService Damage   { private get; set; }

	public ICommand Inject(object additionalParams)
	{
		_convertCommand = additionalParams as WeaponConvertCommand;
		return this;
	}

	public void Execute()
	{
        Damage.Play(TargetType.Player, _convertCommand.timer, _convertCommand.timer * 2);
        HitLog.Register(_convertCommand);
    }

	WeaponConvertCommand _convertCommand;
}
