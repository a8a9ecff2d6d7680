/*
 * Copies a dictionary's values into a new array sized to their count.
 */
using System.Collections.Generic;

internal static class CollectionUtils
{
	public static TValue[] ToArray<TKey, TValue>(Dictionary<TKey, TValue>.ValueCollection values)
	{
		TValue[] array = new TValue[values.Count];
		values.CopyTo(array, 0);
		return array;
	}
}
