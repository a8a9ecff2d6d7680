/*
 * Maps integer keys to integer counts. AddEntry throws on a duplicate key, and Increment and
 * GetValue throw for a key that was never added, because both read through the dictionary indexer.
 */
using System.Collections.Generic;

internal sealed class CounterMap
{
	private Dictionary<int, int> entries = new Dictionary<int, int>();

	public void AddEntry(int key, int value)
	{
		entries.Add(key, value);
	}

	public void RemoveEntry(int key)
	{
		entries.Remove(key);
	}

	public void Increment(int key)
	{
		entries[key] = entries[key] + 1;
	}

	public int GetValue(int key)
	{
		return entries[key];
	}
}
