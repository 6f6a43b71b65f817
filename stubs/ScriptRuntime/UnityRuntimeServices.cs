// Stands in for UnityScript.Lang.UnityRuntimeServices of Unity's script runtime
// (UnityScript.Lang.dll): the enumeration helpers that compiled UnityScript `for (x in list)` loops
// call.
using System;
using System.Collections;

namespace UnityScript.Lang
{
	public class UnityRuntimeServices
	{
		/// <summary>An enumerator with no elements; also what a script coroutine returns when done.</summary>
		public static readonly IEnumerator EmptyEnumerator = new object[0].GetEnumerator();

		/// <summary>
		/// The enumerator of a for-in loop. A list is walked by index, so the loop can write its
		/// variable back with Update and the list may change while it is walked; any other
		/// enumerable gives its own enumerator; null gives no elements.
		/// </summary>
		public static IEnumerator GetEnumerator(object p_collection)
		{
			if (null == p_collection)
			{
				return EmptyEnumerator;
			}
			IList list = p_collection as IList;
			if (null != list)
			{
				return new ListUpdateableEnumerator(list);
			}
			IEnumerable enumerable = p_collection as IEnumerable;
			if (null != enumerable)
			{
				return enumerable.GetEnumerator();
			}
			IEnumerator enumerator = p_collection as IEnumerator;
			if (null != enumerator)
			{
				return enumerator;
			}
			throw new ArgumentException("Cannot iterate over a value of type " + p_collection.GetType() + ".");
		}

		/// <summary>
		/// Called after the loop body with the loop variable's value: over a list it stores the
		/// value back at the current index (so a changed value-type variable reaches the list);
		/// over anything else it does nothing.
		/// </summary>
		public static void Update(IEnumerator p_enumerator, object p_newValue)
		{
			ListUpdateableEnumerator listEnumerator = p_enumerator as ListUpdateableEnumerator;
			if (null != listEnumerator)
			{
				listEnumerator.Update(p_newValue);
			}
		}

		private class ListUpdateableEnumerator : IEnumerator
		{
			private IList m_list;
			private int m_current = -1;

			public ListUpdateableEnumerator(IList p_list)
			{
				m_list = p_list;
			}

			public object Current
			{
				get { return m_list[m_current]; }
			}

			public bool MoveNext()
			{
				m_current++;
				return m_current < m_list.Count;
			}

			public void Reset()
			{
				m_current = -1;
			}

			public void Update(object p_newValue)
			{
				m_list[m_current] = p_newValue;
			}
		}
	}
}
