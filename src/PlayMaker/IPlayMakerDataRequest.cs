using System;

namespace PlayMaker
{
	internal interface IPlayMakerDataRequest
	{
		T GetInputParameters<T>();

		void AssignResults(object results);

		void Execute();
	}

	// A data request an FSM action makes: its inputs, and the results the game assigns and hands back when it executes it.
	internal sealed class PlayMakerDataRequest : PlayMakerInputs, IPlayMakerDataRequest
	{
		private readonly Action<object> _done;
		private object _results;

		public PlayMakerDataRequest(object[] inputs, Action<object> done) : base(inputs)
		{
			_done = done;
		}

		public void AssignResults(object results)
		{
			// Call before Execute, or done gets null.
			_results = results;
		}

		public void Execute()
		{
			// Hands back the last results assigned.
			_done(_results);
		}
	}
}
