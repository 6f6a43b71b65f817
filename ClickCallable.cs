/*
 * Adapts plain delegates to ICallable so they can be passed to addClickCallback; the generic form
 * passes the first call argument cast to T, or null when there is none or it is not a T.
 */
using System;
using Boo.Lang;

public sealed class ClickCallable : ICallable
{
	private readonly Action m_action;
	
	public ClickCallable (Action p_action)
	{
		m_action = p_action;
	}
	
	public object Call (object[] args)
	{
		m_action();
		return null;
	}
}

public sealed class ClickCallable<T> : ICallable where T : class
{
	private readonly Action<T> m_action;
	
	public ClickCallable (Action<T> p_action)
	{
		m_action = p_action;
	}
	
	public object Call (object[] args)
	{
		T arg = (args != null && args.Length > 0) ? args[0] as T : null;
		m_action(arg);
		return null;
	}
}
