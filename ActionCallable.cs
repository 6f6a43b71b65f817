using System;
using Boo.Lang;

//	Wraps a parameterless method so it can be passed as a tween callback
internal sealed class ActionCallable : ICallable
{
	/// <summary>
	/// Invoked once per Call. Any arguments passed in are ignored.
	/// </summary>
	private		Action						m_action;
	
	public		ActionCallable(Action p_action)
	{
		m_action							= p_action;
	}
	
	public		object		Call(object[] p_args)
	{
		m_action();
		// Tween callbacks return nothing useful, so null is always returned.
		return null;
	}
}
