/*
 * Observer of int values, bound to the given IntObservable through the base constructor.
 */
using Svelto.Observer.IntraNamespace;
using Svelto.Observer;

sealed class IntObserver : Observer<int>
{
	public IntObserver(IntObservable subject) : base(subject)
	{
	}
}
