/*
 * Adapts a parameterless or single-string delegate to ICallable; Call prefers the string form and
 * passes it the first argument's ToString(), or null when there is none, and always returns null.
 */
using System;
using Boo.Lang;

internal sealed class CallableAction : ICallable
{
	private readonly Action m_action;

	private readonly Action<string> m_stringAction;

	public CallableAction(Action p_action)
	{
		m_action = p_action;
	}

	public CallableAction(Action<string> p_action)
	{
		m_stringAction = p_action;
	}

	public object Call(object[] args)
	{
		if (m_stringAction != null)
		{
			object arg = (args != null && args.Length > 0) ? args[0] : null;
			m_stringAction(arg == null ? null : arg.ToString());
		}
		else if (m_action != null)
		{
			m_action();
		}
		return null;
	}
}
