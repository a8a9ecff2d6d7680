using System;

// The inputs an FSM action hands to the game, each read by its type.
internal class PlayMakerInputs
{
	private readonly object[] _inputs;

	public PlayMakerInputs(object[] inputs)
	{
		_inputs = inputs;
	}

	public T GetInputParameters<T>()
	{
		// The first input of type T. With none, a reference T gets null and a value-type T throws.
		return (T)Array.Find(_inputs, input => input is T);
	}
}
