// Stand-in for Svelto.DataStructures' ThreadSafeQueue: a queue guarded by a lock.
using System.Collections.Generic;

namespace Svelto.DataStructures
{
	public class ThreadSafeQueue<T>
	{
		readonly Queue<T> _queue = new Queue<T>();
		public void Enqueue(T item) { lock (_queue) _queue.Enqueue(item); }
		public bool TryDequeue(out T item)
		{
			lock (_queue)
			{
				if (_queue.Count > 0) { item = _queue.Dequeue(); return true; }
				item = default(T);
				return false;
			}
		}
	}
}
