// Stand-in for Svelto.ECS's DispatchOnChange: a value of an entity that tells its listeners (with the entity's id) each time it changes.
using System;
using System.Collections.Generic;
namespace Svelto.ECS
{
	public class DispatchOnChange<T>
	{
		readonly int _senderID;
		T _value;
		Action<int, T> _subscribers;
		public DispatchOnChange(int senderID) { _senderID = senderID; }
		public T value
		{
			get { return _value; }
			set
			{
				if (EqualityComparer<T>.Default.Equals(_value, value)) return;
				_value = value;
				_subscribers?.Invoke(_senderID, value);
			}
		}
		public void NotifyOnDataChange(Action<int, T> action) { _subscribers += action; }
		public void StopNotifyOnDataChange(Action<int, T> action) { _subscribers -= action; }
	}
}
