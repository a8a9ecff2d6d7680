// Stand-in for Svelto.DataStructures' read-only views of a FasterList: FasterReadOnlyList<T> and FasterReadOnlyListCast<T, U> (items seen as U).
namespace Svelto.DataStructures
{
	public struct FasterReadOnlyList<T>
	{
		readonly FasterList<T> _list;
		public FasterReadOnlyList(FasterList<T> list) { _list = list; }
	}
	public struct FasterReadOnlyListCast<T, U> where U : T
	{
		readonly FasterList<T> _list;
		public FasterReadOnlyListCast(FasterList<T> list) { _list = list; }
		public int Count { get { return _list.Count; } }
		public U this[int index] { get { return (U)_list[index]; } }
	}
}
