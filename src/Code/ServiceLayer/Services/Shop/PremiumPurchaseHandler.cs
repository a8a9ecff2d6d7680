using System;
using Svelto.IoC;
using Svelto.ServiceLayer;
using Svelto.Ticker;

// The player's premium membership: the premium time left, loaded from the server as the main context starts (nothing
// is premium unless the server or a confirmed purchase says so) and counted down by a clock that ticks once a second
// for its tick listeners; a confirmed premium purchase adds its time and tells the time listeners. Whether the login
// bundle rewards were transferred.
internal sealed class PremiumPurchaseHandler : ITickable, IDependenciesInjectedListener
{
	Action<TimeSpan> _onPremiumTime = delegate { };
	Action<TimeSpan> _onTick = delegate { };
	TimeSpan _left;
	float _sinceTick;
	bool _transferred;

	[Inject]
	internal IServiceRequestFactory RequestFactory { private get; set; }

	[Inject]
	internal ITicker Ticker { private get; set; }

	public void OnDependenciesInjected()
	{
		Ticker.Add(this);
		RequestFactory.Create<LoadPremiumDataRequest>().SetAnswer(new ServiceAnswer<PremiumData>(data => _left += data.TimeLeft)).Execute();
	}

	public void RegisterTimeListener(Action<TimeSpan> listener)
	{
		_onPremiumTime += listener;
	}

	public void UnregisterTimeListener(Action<TimeSpan> listener)
	{
		_onPremiumTime -= listener;
	}

	public void OnPremiumPurchaseSuccess(TimeSpan premiumTime)
	{
		_left += premiumTime;
		_onPremiumTime(premiumTime);
	}

	public bool IsPremium()
	{
		return _left > TimeSpan.Zero;
	}

	public void AddTickListener(Action<TimeSpan> listener)
	{
		_onTick += listener;
	}

	public void RemoveTickListener(Action<TimeSpan> listener)
	{
		_onTick -= listener;
	}

	public void Tick(float deltaSec)
	{
		_sinceTick += deltaSec;
		if (_sinceTick < 1f)
			return;
		TimeSpan gone = TimeSpan.FromSeconds(_sinceTick);
		_sinceTick = 0f;
		_left = _left > gone ? _left - gone : TimeSpan.Zero;
		_onTick(gone);
	}

	public bool HasTransferred()
	{
		return _transferred;
	}

	public void SetTransferred(bool transferred)
	{
		_transferred = transferred;
	}
}
