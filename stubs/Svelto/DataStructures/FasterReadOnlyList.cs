// Stand-in for Svelto.DataStructures' read-only views of a FasterList: FasterReadOnlyList<T> and FasterReadOnlyListCast<T, U> (items seen as U).
using System.Collections;
using System.Collections.Generic;

namespace Svelto.DataStructures
{
	public struct FasterReadOnlyList<T> : IEnumerable<T>
	{
		readonly FasterList<T> _list;
		public FasterReadOnlyList(FasterList<T> list) { _list = list; }
		public int Count { get { return _list.Count; } }
		public T this[int index] { get { return _list[index]; } }
		public IEnumerator<T> GetEnumerator() { return _list.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}
	public struct FasterReadOnlyListCast<T, U> : IEnumerable<U> where U : T
	{
		readonly FasterList<T> _list;
		public FasterReadOnlyListCast(FasterList<T> list) { _list = list; }
		public int Count { get { return _list.Count; } }
		public U this[int index] { get { return (U)_list[index]; } }
		public IEnumerator<U> GetEnumerator() { foreach (T item in _list) yield return (U)item; }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}
}
