/*
 * Adapts any delegate to Boo's ICallable, forwarding Call's arguments to DynamicInvoke.
 */
using System;
using Boo.Lang;

internal class CallableDelegate : Boo.Lang.ICallable
{
	private readonly Delegate m_target;
	
	public CallableDelegate(Delegate p_target)
	{
		m_target = p_target;
	}
	
	public object Call(object[] args)
	{
		return m_target.DynamicInvoke(args);
	}
}
