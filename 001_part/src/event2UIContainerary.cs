using System;
using Boo.Lang;

/// <summary>
/// Callable over a service reply: the JSON text the server answered.
/// </summary>
[Serializable]
public sealed class event2UIContainerary : ICallable
{
	private Action<string> m_target;

	public event2UIContainerary(Action<string> p_target)
	{
		m_target = p_target;
	}

	public object Call(object[] p_args)
	{
		object text = arg(p_args, 0);
		m_target(text == null ? null : text.ToString());
		return null;
	}

	private static object arg(object[] p_args, int p_index)
	{
		return (p_args != null && p_index < p_args.Length) ? p_args[p_index] : null;
	}
}
