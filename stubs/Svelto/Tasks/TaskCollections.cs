// Stand-in for Svelto.Tasks' task collections: enumerators and ITasks run one after another (serial) or side by side (parallel).
using System;
using System.Collections;
using System.Collections.Generic;

namespace Svelto.Tasks
{
	public abstract class TaskCollection : IEnumerator
	{
		protected readonly List<Stack<IEnumerator>> tasks;
		public event Action onComplete;
		protected TaskCollection(int initialSize) { tasks = new List<Stack<IEnumerator>>(initialSize); }
		public object Current { get { return null; } }
		public void Add(IEnumerator enumerator)
		{
			Stack<IEnumerator> stack = new Stack<IEnumerator>();
			stack.Push(enumerator);
			tasks.Add(stack);
		}
		public void Add(ITask task) { Add(new TaskWrapper(task)); }
		public abstract bool MoveNext();
		// Empties the collection, ready to be filled and run again.
		public virtual void Reset() { tasks.Clear(); }
		protected bool Complete()
		{
			if (onComplete != null) onComplete();
			return false;
		}
	}
	public class SerialTaskCollection : TaskCollection
	{
		int _index;
		public SerialTaskCollection() : base(4) { }
		public SerialTaskCollection(int initialSize) : base(initialSize) { }
		public override bool MoveNext()
		{
			while (_index < tasks.Count)
			{
				if (Stepper.Step(tasks[_index])) return true;
				_index++;
			}
			return Complete();
		}
		public override void Reset() { base.Reset(); _index = 0; }
	}
	public class ParallelTaskCollection : TaskCollection
	{
		public ParallelTaskCollection() : base(4) { }
		public override bool MoveNext()
		{
			bool running = false;
			for (int i = 0; i < tasks.Count; i++)
				if (Stepper.Step(tasks[i])) running = true;
			return running || Complete();
		}
	}
}
