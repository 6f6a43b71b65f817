/// <summary>
/// Adapts a plain delegate to a Boo callable: Call runs it, passing the first argument cast to T in
/// the generic form, and always returns null.
/// </summary>
public class ApiCallback : Boo.Lang.ICallable
{
	private System.Action m_action;
	
	public ApiCallback(System.Action p_action)
	{
		m_action = p_action;
	}
	
	public object Call(object[] p_args)
	{
		m_action();
		return null;
	}
}

public class ApiCallback<T> : Boo.Lang.ICallable
{
	private System.Action<T> m_action;
	
	public ApiCallback(System.Action<T> p_action)
	{
		m_action = p_action;
	}
	
	public object Call(object[] p_args)
	{
		m_action((T)p_args[0]);
		return null;
	}
}
