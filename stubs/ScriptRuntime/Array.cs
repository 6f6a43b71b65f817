// Stands in for UnityScript.Lang.Array of Unity's script runtime (UnityScript.Lang.dll): the
// growable JavaScript-style list of compiled UnityScript.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
	[Serializable]
	public class Array : CollectionBase
	{
		public Array()
		{
		}

		public Array(params object[] p_items)
		{
			InnerList.AddRange(p_items);
		}

		public Array(IEnumerable p_items)
		{
			foreach (object item in p_items)
			{
				InnerList.Add(item);
			}
		}

		/// <summary>A built-in array becomes an Array holding its elements.</summary>
		public static implicit operator Array(System.Array p_array)
		{
			return null == p_array ? null : new Array((IEnumerable)p_array);
		}

		/// <summary>Setting an index past the end grows the list, filling the gap with null.</summary>
		public object this[int p_index]
		{
			get { return InnerList[p_index]; }
			set
			{
				while (InnerList.Count <= p_index)
				{
					InnerList.Add(null);
				}
				InnerList[p_index] = value;
			}
		}

		public int length
		{
			get { return InnerList.Count; }
		}

		public void Add(object p_value)
		{
			InnerList.Add(p_value);
		}

		/// <summary>Appends the value and returns the new length.</summary>
		public int Push(object p_value)
		{
			InnerList.Add(p_value);
			return InnerList.Count;
		}

		public int push(object p_value)
		{
			return Push(p_value);
		}

		/// <summary>Removes and returns the last element.</summary>
		public object Pop()
		{
			int last = InnerList.Count - 1;
			object value = InnerList[last];
			InnerList.RemoveAt(last);
			return value;
		}

		public object pop()
		{
			return Pop();
		}

		/// <summary>Removes and returns the first element.</summary>
		public object Shift()
		{
			object value = InnerList[0];
			InnerList.RemoveAt(0);
			return value;
		}

		public object shift()
		{
			return Shift();
		}

		/// <summary>Puts the values at the front, in the order given, and returns the new length.</summary>
		public int Unshift(params object[] p_items)
		{
			InnerList.InsertRange(0, p_items);
			return InnerList.Count;
		}

		public int unshift(params object[] p_items)
		{
			return Unshift(p_items);
		}

		/// <summary>Removes the first element equal to the value.</summary>
		public void Remove(object p_value)
		{
			InnerList.Remove(p_value);
		}

		/// <summary>A new Array with this one's elements followed by the given ones; neither changes.</summary>
		public Array Concat(ICollection p_items)
		{
			Array result = new Array((IEnumerable)InnerList);
			result.InnerList.AddRange(p_items);
			return result;
		}

		/// <summary>Sorts in place; the comparer returns less than, equal to or more than zero.</summary>
		public void sort(Comparison<object> p_comparer)
		{
			InnerList.Sort(Comparer<object>.Create(p_comparer));
		}
	}
}
