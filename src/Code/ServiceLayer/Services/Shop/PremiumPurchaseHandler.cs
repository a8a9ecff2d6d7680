using System;

// The player's premium membership: a confirmed premium purchase tells the time listeners the premium time it grants;
// whether the login bundle rewards were transferred. Nothing is premium unless a purchase is confirmed.
internal sealed class PremiumPurchaseHandler
{
	Action<TimeSpan> _onPremiumTime = delegate { };
	bool _transferred;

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
		_onPremiumTime(premiumTime);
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
