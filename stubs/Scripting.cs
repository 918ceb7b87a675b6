// Stand-in for the scripting runtimes that src/ calls: UnityScript's Array and Boo's
// RuntimeServices operators, with only the members used.
using System;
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

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>Numbers compare by value, whatever their types.</summary>
		public static bool EqualityOperator(object lhs, object rhs) => ComparisonOperator(lhs, rhs) == 0;

		public static int ComparisonOperator(object lhs, object rhs) => Convert.ToDouble(lhs).CompareTo(Convert.ToDouble(rhs));
	}
}
