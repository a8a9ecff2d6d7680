using System;

// Hands an object's instance id to the listeners.
internal sealed class InstanceDispatcher
{
	public event Action<int> dispatched;

	/// <summary>
	/// With no listeners the id is dropped; the ref id is never changed.
	/// </summary>
	public void Dispatch(ref int instanceId)
	{
		if (dispatched != null)
			dispatched(instanceId);
	}
}
