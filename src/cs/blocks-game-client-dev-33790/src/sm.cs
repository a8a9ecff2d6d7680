using System;

// The inputs an FSM action hands to the game, each read by its type.
internal class sm
{
	private readonly object[] _inputs;

	public sm(object[] inputs)
	{
		_inputs = inputs;
	}

	public T GetInputParameters<T>()
	{
		return (T)Array.Find(_inputs, input => input is T);
	}
}
