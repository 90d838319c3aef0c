// Stand-in for the UnityScript runtime (UnityScript.Lang.UnityRuntimeServices): the enumerator behind decompiled `for (x in collection)` loops, and the write-back of the loop variable.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		private static readonly IEnumerator EmptyEnumerator = new object[0].GetEnumerator();

		// Lists are walked by index (so the loop may write back, and a list changed in the loop does not throw);
		// any other IEnumerable (a Transform's children, a dictionary) uses its own enumerator. null walks nothing.
		public static IEnumerator GetEnumerator(object obj)
		{
			if (obj == null) return EmptyEnumerator;
			if (obj is IEnumerator enumerator) return enumerator;
			if (obj is IList list) return new ListUpdateableEnumerator(list);
			if (obj is IEnumerable enumerable) return enumerable.GetEnumerator();
			throw new ArgumentException("Cannot enumerate an object of type " + obj.GetType().FullName + ".", nameof(obj));
		}

		// Stores newValue in the list slot of the current element; a no-op for other enumerators or when the slot cannot take it.
		public static void Update(IEnumerator e, object newValue)
		{
			if (e is ListUpdateableEnumerator lue) lue.Update(newValue);
		}

		private sealed class ListUpdateableEnumerator : IEnumerator
		{
			private readonly IList list;
			private int current = -1;

			public ListUpdateableEnumerator(IList list) { this.list = list; }

			public object Current { get { return list[current]; } }

			public bool MoveNext() { return ++current < list.Count; }

			public void Reset() { current = -1; }

			public void Update(object newValue)
			{
				if (current < 0 || current >= list.Count || list.IsReadOnly) return;
				Type elementType = ElementType(list);
				if (newValue == null ? elementType.IsValueType && Nullable.GetUnderlyingType(elementType) == null : !elementType.IsInstanceOfType(newValue)) return;
				list[current] = newValue;
			}

			private static Type ElementType(IList list)
			{
				Type type = list.GetType();
				if (type.IsArray) return type.GetElementType();
				foreach (Type i in type.GetInterfaces())
					if (i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IList<>)) return i.GetGenericArguments()[0];
				return typeof(object);
			}
		}
	}
}
