// Stand-in for the scripting runtime that src/ calls: UnityScript's Array, with only the members
// used.
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array
	{
		readonly List<object> items;

		public Array(params object[] items) => this.items = new List<object>(items);

		public int length => items.Count;

		public object this[int index]
		{
			get => items[index];
			set => items[index] = value;
		}
	}
}
