/*
 * Transition whose speed value is fixed at 0.5.
 */
using System.Runtime.CompilerServices;

internal sealed class HalfDurationTransition : TransitionBase
{
	public HalfDurationTransition()
	{
	}

	[SpecialName]
	protected override float GetTransitionSpeed()
	{
		return 0.5f;
	}
}
