// Stand-in for Svelto.DataStructures' ReadOnlyDictionary: a read-only view over a dictionary.
using System;
using System.Collections.Generic;

namespace Svelto.DataStructures
{
	public class ReadOnlyDictionary<TKey, TValue>
	{
		readonly IDictionary<TKey, TValue> _dictionary;
		public ReadOnlyDictionary(IDictionary<TKey, TValue> dictionary) { _dictionary = dictionary; }
		public TValue this[TKey key] { get { return _dictionary[key]; } }
		public DictionaryEnumerator GetEnumerator() { return new DictionaryEnumerator(_dictionary.GetEnumerator()); }
		public struct DictionaryEnumerator : IDisposable
		{
			readonly IEnumerator<KeyValuePair<TKey, TValue>> _enumerator;
			internal DictionaryEnumerator(IEnumerator<KeyValuePair<TKey, TValue>> enumerator) { _enumerator = enumerator; }
			public KeyValuePair<TKey, TValue> Current { get { return _enumerator.Current; } }
			public bool MoveNext() { return _enumerator.MoveNext(); }
			public void Dispose() { _enumerator.Dispose(); }
		}
	}
}
