// Stand-in for UnityScript.Lang's runtime helpers: the for-in loop's enumerator and the
// write-back of a changed loop value into the list it came from, and parseInt.
using System.Collections;

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		private class ListEnumerator : IEnumerator
		{
			public IList List;
			public int Index = -1;
			public object Current { get { return List[Index]; } }
			public bool MoveNext() { return ++Index < List.Count; }
			public void Reset() { Index = -1; }
		}

		public static IEnumerator GetEnumerator(object obj)
		{
			if (obj is IList list) return new ListEnumerator { List = list };
			return ((IEnumerable)obj).GetEnumerator();
		}

		public static void Update(IEnumerator enumerator, object value)
		{
			if (enumerator is ListEnumerator e && !e.List.IsReadOnly && !e.List.IsFixedSize) e.List[e.Index] = value;
		}
	}

	public static class UnityBuiltins
	{
		public static int parseInt(string value) { return int.Parse(value.Trim()); }
	}
}
