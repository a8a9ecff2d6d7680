/*
 * After injection, subscribes to the time ticker and the application quit event. On every tick and
 * on quit it sends a Command event through the dispatcher, carrying a fixed looked-up string. The
 * framework-destroyed callback removes both subscriptions. All three services must already be
 * injected when OnDependenciesInjected runs.
 */
using Svelto.Context;
using System;

internal sealed class SocialCommandScheduler : IWaitForFrameworkDestruction, IDependenciesInjectedListener
{
    private CommandDispatcher _dispatcher;

    private TimeSubscriptionService _timeTicker;

    private AppEventService _applicationEvents;

    void IDependenciesInjectedListener.OnDependenciesInjected()
    {
        TimeTicker.AddTimeListener(OnTimeElapsed);
        ApplicationEvents.AddQuitListener(DispatchCommand);
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        // The same method groups given to the Add calls are passed here, so the delegates compare
        // equal and the removal matches.
        TimeTicker.RemoveTimeListener(OnTimeElapsed);
        ApplicationEvents.RemoveQuitListener(DispatchCommand);
    }

    [Svelto.IoC.Inject]
    internal CommandDispatcher Dispatcher
    {
        private get
        {
            return _dispatcher;
        }
        set
        {
            _dispatcher = value;
        }
    }

    [Svelto.IoC.Inject]
    internal TimeSubscriptionService TimeTicker
    {
        private get
        {
            return _timeTicker;
        }
        set
        {
            _timeTicker = value;
        }
    }

    [Svelto.IoC.Inject]
    internal AppEventService ApplicationEvents
    {
        private get
        {
            return _applicationEvents;
        }
        set
        {
            _applicationEvents = value;
        }
    }

    /// <summary>
    /// The elapsed time argument is ignored; every tick dispatches the same command.
    /// </summary>
    private void OnTimeElapsed(TimeSpan time)
    {
        DispatchCommand();
    }

    private void DispatchCommand()
    {
        Dispatcher.SendEvent(CommandIds.Command, StringLookup.Get(-1237775116));
    }
}
