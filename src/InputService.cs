using System.Collections.Generic;
using UnityEngine;

// The player's input actions by name and the keys bound to them.
internal sealed class InputService
{
	static readonly InputService instance = new InputService();
	/// <summary>
	/// Only Cancel is bound, to Escape. Any other action name reads as not down.
	/// </summary>
	readonly Dictionary<string, KeyCode> bindings = new Dictionary<string, KeyCode> { { "Cancel", KeyCode.Escape } };

	public static InputService GetInstance()
	{
		return instance;
	}

	// Whether the key bound to the action is down.
	public bool IsActionDown(string action)
	{
		KeyCode key;
		// GetKey is true on every frame the key is held, not only on the press.
		return bindings.TryGetValue(action, out key) && Input.GetKey(key);
	}
}
