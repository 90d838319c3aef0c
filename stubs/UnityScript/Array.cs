// Stand-in for the UnityScript runtime (UnityScript.Lang.Array): the JavaScript-style growable list of objects, with the members the scripts call.
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array : IList
	{
		private readonly List<object> items;

		public Array() { items = new List<object>(); }

		public Array(params object[] items) { this.items = new List<object>(items ?? new object[0]); }

		public object this[int index]
		{
			get { return items[index]; }
			set { items[index] = value; }
		}

		// Like JavaScript: a smaller length drops the tail, a larger one pads with null.
		public int length
		{
			get { return items.Count; }
			set
			{
				if (value < 0) throw new System.ArgumentOutOfRangeException(nameof(value));
				if (value < items.Count) items.RemoveRange(value, items.Count - value);
				else while (items.Count < value) items.Add(null);
			}
		}

		public int Push(object value)
		{
			items.Add(value);
			return items.Count;
		}

		public void Add(object value) { items.Add(value); }

		public void RemoveAt(int index) { items.RemoveAt(index); }

		public void Clear() { items.Clear(); }

		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }

		int IList.Add(object value) { items.Add(value); return items.Count - 1; }
		bool IList.Contains(object value) { return items.Contains(value); }
		int IList.IndexOf(object value) { return items.IndexOf(value); }
		void IList.Insert(int index, object value) { items.Insert(index, value); }
		void IList.Remove(object value) { items.Remove(value); }
		bool IList.IsFixedSize { get { return false; } }
		bool IList.IsReadOnly { get { return false; } }
		int ICollection.Count { get { return items.Count; } }
		bool ICollection.IsSynchronized { get { return false; } }
		object ICollection.SyncRoot { get { return ((ICollection)items).SyncRoot; } }
		void ICollection.CopyTo(System.Array array, int index) { ((ICollection)items).CopyTo(array, index); }
	}
}
