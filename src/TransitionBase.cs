using Svelto.Ticker;
using UnityEngine;

// A value that follows a machine's speed each tick, easing toward it at the transition speed.
internal abstract class TransitionBase : ITickable
{
	private Rigidbody _rigidbody;

	internal float speed;

	protected virtual float GetTransitionSpeed()
	{
		return 1f;
	}

	protected virtual int GetPriority()
	{
		return 0;
	}

	/// <summary>
	/// Must run before the first tick, since Tick reads the rigidbody.
	/// </summary>
	protected void Setup(Rigidbody rigidbody, ITicker ticker)
	{
		_rigidbody = rigidbody;
		ticker.Add(this);
	}

	public void Tick(float deltaSec)
	{
		// Closes a fixed fraction of the gap each tick, whatever deltaSec is. At 0.25, going from
		// 0 toward 8 gives 2, then 3.5. The clamp keeps the value from overshooting, and the
		// default of 1 snaps straight to the current speed.
		speed += (_rigidbody.velocity.magnitude - speed) * Mathf.Clamp01(GetTransitionSpeed());
	}
}
