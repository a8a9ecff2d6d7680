// Stand-in for Svelto.Tasks' TaskRunner: routines stepped once per frame by a MonoBehaviour on a GameObject the runner creates itself.
using System;
using System.Collections;
using System.Collections.Generic;
using Svelto.Tasks;
using Svelto.Tasks.Unity;
using UnityEngine;

// In the global namespace: callers use it without a using.
public sealed class TaskRunner
{
	static TaskRunner _instance;
	RunnerBehaviour _runner;
	public static TaskRunner Instance { get { return _instance ?? (_instance = new TaskRunner()); } }
	// Where Run takes its routines from (a pooled routine goes back once it has run); without one each Run gets a new routine.
	public IPausableTaskPool taskPool { get; set; }
	internal RunnerBehaviour runner
	{
		get
		{
			if (_runner == null)
			{
				GameObject go = new GameObject("TaskRunner");
				UnityEngine.Object.DontDestroyOnLoad(go);
				_runner = go.AddComponent<RunnerBehaviour>();
			}
			return _runner;
		}
	}
	public ITaskRoutine AllocateNewTaskRoutine() { return new PausableTask(null); }
	public void Run(IEnumerator enumerator) { (taskPool != null ? taskPool.Rent() : new PausableTask(null)).SetEnumerator(enumerator).Start(); }
	public void Run(Func<IEnumerator> taskGenerator) { Run(taskGenerator()); }
	public void StopDefaultSchedulerTasks() { if (_runner != null) _runner.StopAll(); }
}
namespace Svelto.Tasks
{
	public static class TaskRunnerExtensions
	{
		public static void Run(this IEnumerator enumerator) { TaskRunner.Instance.Run(enumerator); }
	}
	// A routine the runner steps once per frame until its enumerator is done or it is stopped; it can be restarted.
	public sealed class PausableTask : ITaskRoutine, IEnumerator
	{
		readonly IPausableTaskPool _pool;
		readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
		IEnumerator _enumerator;
		bool _running;
		internal bool scheduled;
		public PausableTask(IPausableTaskPool pool) { _pool = pool; }
		public object Current { get { return null; } }
		public ITaskRoutine SetEnumerator(IEnumerator enumerator)
		{
			_enumerator = enumerator;
			_stack.Clear();
			return this;
		}
		public void Start()
		{
			_stack.Clear();
			_stack.Push(_enumerator);
			_running = true;
			TaskRunner.Instance.runner.Schedule(this);
		}
		public void Stop()
		{
			_running = false;
			_stack.Clear();
		}
		public bool MoveNext()
		{
			if (_running && Stepper.Step(_stack)) return true;
			_running = false;
			if (_pool != null) _pool.Return(this);
			return false;
		}
		public void Reset() { Stop(); _enumerator = null; }
	}
}
namespace Svelto.Tasks.Unity
{
	public sealed class RunnerBehaviour : MonoBehaviour
	{
		readonly List<PausableTask> _tasks = new List<PausableTask>();
		internal void Schedule(PausableTask task)
		{
			if (task.scheduled) return;
			task.scheduled = true;
			_tasks.Add(task);
		}
		internal void StopAll() { foreach (PausableTask task in _tasks) task.Stop(); }
		// A routine that throws is logged and dropped; the others go on.
		void Update()
		{
			foreach (PausableTask task in _tasks.ToArray())
			{
				bool running;
				try { running = task.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); task.Stop(); running = task.MoveNext(); }
				if (!running) { task.scheduled = false; _tasks.Remove(task); }
			}
		}
	}
}
