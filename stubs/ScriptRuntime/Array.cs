// Stands in for UnityScript.Lang.Array of Unity's script runtime (UnityScript.Lang.dll): the
// growable JavaScript-style list of compiled UnityScript.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
	[Serializable]
	public class Array : ArrayList
	{
		public Array()
		{
		}

		public Array(params object[] p_items)
		{
			AddRange(p_items);
		}

		public Array(IEnumerable p_items)
		{
			foreach (object item in p_items)
			{
				base.Add(item);
			}
		}

		/// <summary>A built-in array becomes an Array holding its elements.</summary>
		public static implicit operator Array(System.Array p_array)
		{
			return null == p_array ? null : new Array((IEnumerable)p_array);
		}

		/// <summary>Setting an index past the end grows the list, filling the gap with null.</summary>
		public override object this[int p_index]
		{
			get { return base[p_index]; }
			set
			{
				while (Count <= p_index)
				{
					base.Add(null);
				}
				base[p_index] = value;
			}
		}

		public int length
		{
			get { return base.Count; }
		}

		/// <summary>Appends the value and returns the new length.</summary>
		public int Push(object p_value)
		{
			base.Add(p_value);
			return base.Count;
		}

		public int push(object p_value)
		{
			return Push(p_value);
		}

		/// <summary>Removes and returns the last element.</summary>
		public object Pop()
		{
			int last = base.Count - 1;
			object value = base[last];
			base.RemoveAt(last);
			return value;
		}

		public object pop()
		{
			return Pop();
		}

		/// <summary>Removes and returns the first element.</summary>
		public object Shift()
		{
			object value = base[0];
			base.RemoveAt(0);
			return value;
		}

		public object shift()
		{
			return Shift();
		}

		/// <summary>Puts the values at the front, in the order given, and returns the new length.</summary>
		public int Unshift(params object[] p_items)
		{
			base.InsertRange(0, p_items);
			return base.Count;
		}

		public int unshift(params object[] p_items)
		{
			return Unshift(p_items);
		}

		/// <summary>A new Array with this one's elements followed by the given ones; neither changes.</summary>
		public Array Concat(ICollection p_items)
		{
			Array result = new Array((IEnumerable)this);
			result.AddRange(p_items);
			return result;
		}

		/// <summary>Sorts in place; the comparer returns less than, equal to or more than zero.</summary>
		public void sort(Comparison<object> p_comparer)
		{
			Sort(Comparer<object>.Create(p_comparer));
		}
	}
}
