// Stand-in for Svelto.DataStructures' FasterList: a growable array list with unordered (swap-with-last) removal and read-only views.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Svelto.DataStructures
{
	public class FasterList<T> : IEnumerable<T>
	{
		T[] _buffer;
		int _count;
		public FasterList() : this(4) { }
		public FasterList(int initialSize) { _buffer = new T[Math.Max(initialSize, 1)]; }
		public FasterList(ICollection<T> items) : this(items.Count) { AddRange(items); }
		public int Count { get { return _count; } }
		public T this[int index]
		{
			get { if ((uint)index >= (uint)_count) throw new ArgumentOutOfRangeException("index"); return _buffer[index]; }
			set { if ((uint)index >= (uint)_count) throw new ArgumentOutOfRangeException("index"); _buffer[index] = value; }
		}
		public void Add(T item)
		{
			if (_count == _buffer.Length) Array.Resize(ref _buffer, _count * 2);
			_buffer[_count++] = item;
		}
		public void AddRange(IEnumerable<T> items) { foreach (T item in items) Add(item); }
		public void Clear() { Array.Clear(_buffer, 0, _count); _count = 0; }
		public bool Remove(T item)
		{
			int index = Array.IndexOf(_buffer, item, 0, _count);
			if (index >= 0) RemoveAt(index);
			return index >= 0;
		}
		public void RemoveAt(int index)
		{
			if ((uint)index >= (uint)_count) throw new ArgumentOutOfRangeException("index");
			_count--;
			Array.Copy(_buffer, index + 1, _buffer, index, _count - index);
			_buffer[_count] = default(T);
		}
		// Removal that moves the last item into the freed slot: order is not kept.
		public bool UnorderredRemove(T item)
		{
			int index = Array.IndexOf(_buffer, item, 0, _count);
			if (index < 0) return false;
			UnorderredRemoveAt(index);
			return true;
		}
		public void UnorderredRemoveAt(int index)
		{
			if ((uint)index >= (uint)_count) throw new ArgumentOutOfRangeException("index");
			_buffer[index] = _buffer[--_count];
			_buffer[_count] = default(T);
		}
		public FasterReadOnlyList<T> AsReadOnly() { return new FasterReadOnlyList<T>(this); }
		public IEnumerator<T> GetEnumerator() { for (int i = 0; i < _count; i++) yield return _buffer[i]; }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}
}
