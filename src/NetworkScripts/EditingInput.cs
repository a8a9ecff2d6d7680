using System.Collections.Generic;

// One frame of the editing controls: the value of each axis.
internal sealed class EditingInput
{
	readonly Dictionary<EditingInputAxis, float> axes;

	public EditingInput(Dictionary<EditingInputAxis, float> axes)
	{
		this.axes = axes;
	}

	public float this[EditingInputAxis axis]
	{
		get
		{
			float value;
			// An axis missing from this frame reads 0, the same as untouched.
			return axes.TryGetValue(axis, out value) ? value : 0f;
		}
	}
}
