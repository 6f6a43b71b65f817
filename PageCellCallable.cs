using System;
using Boo.Lang;

/// <summary>
/// Callable over a page-table cell drawer: the cell's data and its index.
/// </summary>
[Serializable]
public sealed class PageCellCallable : ICallable
{
	private Action<object, int> m_target;

	public PageCellCallable(Action<object, int> p_target)
	{
		m_target = p_target;
	}

	public object Call(object[] p_args)
	{
		m_target(arg(p_args, 0), Convert.ToInt32(arg(p_args, 1)));
		return null;
	}

	private static object arg(object[] p_args, int p_index)
	{
		return (p_args != null && p_index < p_args.Length) ? p_args[p_index] : null;
	}
}
