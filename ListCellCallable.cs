using System;
using Boo.Lang;

/// <summary>
/// Callable over a swipe-list cell drawer: the cell's data, its row and its column.
/// </summary>
[Serializable]
public sealed class ListCellCallable : ICallable
{
	private Action<object, int, int> m_target;

	public ListCellCallable(Action<object, int, int> p_target)
	{
		m_target = p_target;
	}

	public object Call(object[] p_args)
	{
		m_target(arg(p_args, 0), Convert.ToInt32(arg(p_args, 1)), Convert.ToInt32(arg(p_args, 2)));
		return null;
	}

	private static object arg(object[] p_args, int p_index)
	{
		return (p_args != null && p_index < p_args.Length) ? p_args[p_index] : null;
	}
}
