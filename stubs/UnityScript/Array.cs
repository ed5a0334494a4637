// Stand-in for the scripting runtime's list (UnityScript.Lang.Array): made from a .NET array,
// enumerated in order.
using System.Collections;

namespace UnityScript.Lang {
	public class Array : IEnumerable {
		readonly ArrayList items;
		public Array(IEnumerable values) => items = new ArrayList((ICollection)values);
		public static implicit operator Array(System.Array values) => new Array(values);
		public IEnumerator GetEnumerator() => items.GetEnumerator();
	}
}
