// Stand-in for the UnityScript and Boo runtimes that AICarScript uses.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UnityScript.Lang
{
	public class Array : List<object>
	{
		public int length { get { return Count; } }
		public static implicit operator Array(Component[] items) { Array array = new Array(); array.AddRange(items); return array; }
	}

	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object obj) { return ((IEnumerable)obj).GetEnumerator(); }
		// UnityScript writes a changed value type back into its array here; references need nothing.
		public static void Update(IEnumerator e, object newValue) { }
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static object Coerce(object value, Type toType) { return toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType); }
	}
}
