internal abstract class TransitionBase
{
	protected abstract float GetTransitionSpeed();
}
