/*
 * Struct holding a uint and an Action<uint> behind plain getters and setters; as a value type,
 * each copy has its own value and callback.
 */
using System;

internal struct UintSlot
{
	public uint GetValue()
	{
		return _value;
	}

	public void SetValue(uint value)
	{
		_value = value;
	}

	public Action<uint> GetCallback()
	{
		return _callback;
	}

	public void SetCallback(Action<uint> callback)
	{
		_callback = callback;
	}

	uint         _value;
	Action<uint> _callback;
}
