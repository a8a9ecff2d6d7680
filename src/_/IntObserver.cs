using Svelto.Observer.IntraNamespace;
using Svelto.Observer;

sealed class IntObserver : Observer<int>
{
	public IntObserver(vl subject) : base(subject)
	{
	}
}
