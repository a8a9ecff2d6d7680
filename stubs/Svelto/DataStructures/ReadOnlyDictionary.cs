// Stand-in for Svelto.DataStructures' ReadOnlyDictionary: a read-only view over a dictionary (an IDictionary whose writes throw).
using System;
using System.Collections;
using System.Collections.Generic;

namespace Svelto.DataStructures
{
	public class ReadOnlyDictionary<TKey, TValue> : IDictionary<TKey, TValue>
	{
		readonly IDictionary<TKey, TValue> _dictionary;
		public ReadOnlyDictionary(IDictionary<TKey, TValue> dictionary) { _dictionary = dictionary; }
		public TValue this[TKey key] { get { return _dictionary[key]; } }
		public DictionaryEnumerator GetEnumerator() { return new DictionaryEnumerator(_dictionary.GetEnumerator()); }
		public int Count { get { return _dictionary.Count; } }
		public bool ContainsKey(TKey key) { return _dictionary.ContainsKey(key); }
		public bool TryGetValue(TKey key, out TValue value) { return _dictionary.TryGetValue(key, out value); }
		IEnumerator<KeyValuePair<TKey, TValue>> IEnumerable<KeyValuePair<TKey, TValue>>.GetEnumerator() { return _dictionary.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return _dictionary.GetEnumerator(); }
		public ICollection<TKey> Keys { get { return _dictionary.Keys; } }
		public ICollection<TValue> Values { get { return _dictionary.Values; } }
		public bool IsReadOnly { get { return true; } }
		TValue IDictionary<TKey, TValue>.this[TKey key] { get { return _dictionary[key]; } set { throw new NotSupportedException(); } }
		public bool Contains(KeyValuePair<TKey, TValue> item) { return _dictionary.Contains(item); }
		public void CopyTo(KeyValuePair<TKey, TValue>[] array, int index) { _dictionary.CopyTo(array, index); }
		void IDictionary<TKey, TValue>.Add(TKey key, TValue value) { throw new NotSupportedException(); }
		bool IDictionary<TKey, TValue>.Remove(TKey key) { throw new NotSupportedException(); }
		void ICollection<KeyValuePair<TKey, TValue>>.Add(KeyValuePair<TKey, TValue> item) { throw new NotSupportedException(); }
		bool ICollection<KeyValuePair<TKey, TValue>>.Remove(KeyValuePair<TKey, TValue> item) { throw new NotSupportedException(); }
		void ICollection<KeyValuePair<TKey, TValue>>.Clear() { throw new NotSupportedException(); }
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
