/*
 * Remembers which integer IDs have been marked; marking one twice changes nothing.
 */
using System.Collections.Generic;

internal sealed class IdTracker
{
	private HashSet<int> seenIds = new HashSet<int>();

	public void MarkSeen(int id)
	{
		seenIds.Add(id);
	}

	public bool HasSeen(int id)
	{
		return seenIds.Contains(id);
	}
}
