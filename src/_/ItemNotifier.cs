using System;
using System.Collections.Generic;

// The item GUI's updates: mhv registers one, mhx runs them all.
internal sealed class ItemNotifier
{
	readonly List<Action> updates = new List<Action>();

	public void mhv(Action update)
	{
		updates.Add(update);
	}

	public void mhx()
	{
		foreach (Action update in updates.ToArray())
			update();
	}
}
