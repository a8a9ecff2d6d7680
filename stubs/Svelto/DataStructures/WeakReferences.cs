// Stand-in for Svelto.DataStructures' weak references: WeakReference<T> (typed target) and WeakAction<T> (a delegate that does not keep its target alive).
using System;
using System.Reflection;

namespace Svelto.DataStructures
{
	public class WeakReference<T> : WeakReference where T : class
	{
		public WeakReference(T target) : base(target) { }
		public bool IsValid { get { return IsAlive; } }
		public new T Target { get { return (T)base.Target; } set { base.Target = value; } }
	}
	public class WeakAction<T>
	{
		readonly WeakReference _target;
		readonly MethodInfo _method;
		public WeakAction(Action<T> action)
		{
			_target = action.Target == null ? null : new WeakReference(action.Target);
			_method = action.Method;
		}
		// Calls the action unless its target has been collected.
		public void Invoke(T value)
		{
			object target = _target == null ? null : _target.Target;
			if (_target == null || target != null) ((Action<T>)Delegate.CreateDelegate(typeof(Action<T>), target, _method))(value);
		}
	}
}
