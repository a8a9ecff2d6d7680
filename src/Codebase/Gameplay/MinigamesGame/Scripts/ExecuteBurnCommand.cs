/*
 * Burns the registered target named by its BurnCommandData, if present, by half the seconds since
 * the data's start time.
 */
using Svelto.Command;
using Svelto.IoC;
using UnityEngine;

internal sealed class ExecuteBurnCommand : ICommand, Svelto.Command.Dispatcher.IInjectableCommand, IInjectableCommand<object>
{
    private BurnCommandData _data;
    private BurnRegistry _registry;

    [Inject]
    public BurnRegistry Registry
    {
        get { return _registry; }
        set { _registry = value; }
    }

    public void Execute()
    {
        if (Registry.Contains(_data.targetId))
        {
            // Example: started at 10 s and executed at 14 s gives Burn(2).
            float elapsed = (Time.time - _data.startTime) * 0.5f;
            Registry.Get(_data.targetId).Burn(elapsed);
        }
    }

    /// <summary>
    /// Must run before Execute, which reads the stored data.
    /// </summary>
    public ICommand Inject(object dependency)
    {
        _data = dependency as BurnCommandData;
        return this;
    }
}
