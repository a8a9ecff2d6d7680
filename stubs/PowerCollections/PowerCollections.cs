// Stand-in for Wintellect.PowerCollections' BigList<T> and Set<T>: the .NET list and hash set.
using System.Collections.Generic;

namespace Wintellect.PowerCollections
{
	public class BigList<T> : List<T> { }
	public class Set<T> : HashSet<T> { }
}
