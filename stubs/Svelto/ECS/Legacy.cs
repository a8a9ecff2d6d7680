// Stand-in for Svelto's legacy component marker, entity system context and dispatcher: a dispatcher calls its subscribers with its sender and the dispatched value.
using System;
namespace Svelto.ES.Legacy
{
	public interface IComponent { }
	public interface IEntitySystemContext { void RemoveComponent(IComponent component); }
}
namespace Svelto.ECS.Legacy
{
	public class Dispatcher<S, T>
	{
		readonly S _sender;
		public event Action<S, T> subscribers;
		public Dispatcher(S sender)
		{
			_sender = sender;
		}
		public void Dispatch(ref T value)
		{
			subscribers?.Invoke(_sender, value);
		}
	}
}
