// Stand-in for Svelto.Tasks' task interfaces, task wrappers and the depth-first stepping of nested enumerators.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Svelto.Tasks
{
	public interface IAbstractTask { bool isDone { get; } }
	public interface ITask : IAbstractTask { void Execute(); }
	public interface ITaskRoutine
	{
		ITaskRoutine SetEnumerator(IEnumerator enumerator);
		void Start();
		void Stop();
	}
	// The pool a PausableTask goes back to once it has run.
	public interface IPausableTaskPool
	{
		ITaskRoutine Rent();
		void Return(PausableTask task);
	}
	// Runs an ITask as an enumerator: Execute on the first step, then wait until isDone.
	public sealed class TaskWrapper : IEnumerator
	{
		readonly ITask _task;
		bool _started;
		public TaskWrapper(ITask task) { _task = task; }
		public object Current { get { return null; } }
		public bool MoveNext()
		{
			if (!_started) { _started = true; _task.Execute(); }
			return !_task.isDone;
		}
		public void Reset() { _started = false; }
	}
	public sealed class WaitForSecondsEnumerator : IEnumerator
	{
		readonly float _seconds;
		float _end = -1f;
		public WaitForSecondsEnumerator(float seconds) { _seconds = seconds; }
		public object Current { get { return null; } }
		public bool MoveNext()
		{
			if (_end < 0f) _end = Time.time + _seconds;
			if (Time.time < _end) return true;
			_end = -1f;
			return false;
		}
		public void Reset() { _end = -1f; }
	}
	static class Stepper
	{
		// One step of a stack of nested enumerators: a yielded enumerator or ITask runs at once (depth-first), a finished one
		// hands back to its parent in the same step; a yielded null or value waits for the next step, a Unity YieldInstruction
		// waits until a Unity coroutine has waited on it. Returns false once the root enumerator is done.
		internal static bool Step(Stack<IEnumerator> stack)
		{
			while (stack.Count > 0)
			{
				IEnumerator e = stack.Peek();
				if (!e.MoveNext()) { stack.Pop(); continue; }
				object y = e.Current;
				if (y is IEnumerator nested) stack.Push(nested);
				else if (y is ITask task) stack.Push(new TaskWrapper(task));
				else if (y is YieldInstruction instruction) stack.Push(WaitFor(instruction));
				else return true;
			}
			return false;
		}
		static IEnumerator WaitFor(YieldInstruction instruction)
		{
			bool[] done = { false };
			TaskRunner.Instance.runner.StartCoroutine(Flag(instruction, done));
			while (!done[0]) yield return null;
		}
		static IEnumerator Flag(YieldInstruction instruction, bool[] done)
		{
			yield return instruction;
			done[0] = true;
		}
	}
}
