// Stand-in for Svelto.Observer: an observable dispatching a value by reference to the actions of the observers watching it.
namespace Svelto.Observer
{
	public delegate void ObserverAction<T>(ref T parameter);
	public abstract class Observable<T>
	{
		public event ObserverAction<T> Notify;
		public void Dispatch(ref T parameter) { if (Notify != null) Notify(ref parameter); }
	}
}
namespace Svelto.Observer.IntraNamespace
{
	// An observer of an observable of the same value type: each dispatched value goes to every added action.
	public class Observer<T>
	{
		ObserverAction<T> _actions;
		public Observer(Observable<T> observable) { observable.Notify += OnDispatched; }
		public void AddAction(ObserverAction<T> action) { _actions += action; }
		public void RemoveAction(ObserverAction<T> action) { _actions -= action; }
		void OnDispatched(ref T parameter) { if (_actions != null) _actions(ref parameter); }
	}
}
