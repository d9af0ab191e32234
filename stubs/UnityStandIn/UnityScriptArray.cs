// Stand-in for UnityScript.Lang.Array (the UnityScript runtime cannot be had here): a JavaScript-like growable list of objects.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array : IEnumerable
	{
		public delegate int Comparison(object lhs, object rhs);
		readonly List<object> items;

		public Array() { items = new List<object>(); }
		public Array(int capacity) { items = new List<object>(new object[capacity]); }
		public Array(params object[] items) { this.items = new List<object>(items); }

		public int length { get { return items.Count; } }
		void Grow(int n) { while (items.Count < n) items.Add(null); }

		public object this[int index]
		{
			get { return items[index]; }
			set { Grow(index + 1); items[index] = value; }
		}

		public int push(object value) { items.Add(value); return items.Count; }
		public object pop() { object v = items[items.Count - 1]; items.RemoveAt(items.Count - 1); return v; }
		public bool Contains(object value) { return items.Contains(value); }
		public object shift() { object v = items[0]; items.RemoveAt(0); return v; }
		public void sort(Comparison comparison) { items.Sort((a, b) => comparison(a, b)); }
		public override string ToString() { return string.Join(",", items); }

		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
	}
}
