using System;
using System.Collections;
using Boo.Lang;

/// <summary>
/// Callable over a swipe-list row filler: the row's data, its set and its index.
/// </summary>
[Serializable]
public class ListRowCallable : ICallable
{
	private Action<Hashtable, int, int> m_target;

	public ListRowCallable(Action<Hashtable, int, int> p_target)
	{
		m_target = p_target;
	}

	public object Call(object[] p_args)
	{
		m_target(arg(p_args, 0) as Hashtable, Convert.ToInt32(arg(p_args, 1)), Convert.ToInt32(arg(p_args, 2)));
		return null;
	}

	private static object arg(object[] p_args, int p_index)
	{
		return (p_args != null && p_index < p_args.Length) ? p_args[p_index] : null;
	}
}
