/*
 * Passes time listeners straight through to the injected purchase handler's register and
 * unregister methods, so the handler must be injected before either is called.
 */
using System;

internal sealed class TimeSubscriptionService
{
	private PremiumPurchaseHandler timeProvider;

	[Svelto.IoC.Inject]
	internal PremiumPurchaseHandler TimeProvider
	{
		private get
		{
			return timeProvider;
		}
		set
		{
			timeProvider = value;
		}
	}

	public void AddTimeListener(Action<TimeSpan> listener)
	{
		TimeProvider.RegisterTimeListener(listener);
	}

	public void RemoveTimeListener(Action<TimeSpan> listener)
	{
		TimeProvider.UnregisterTimeListener(listener);
	}
}
