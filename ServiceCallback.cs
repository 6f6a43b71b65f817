using System;
using Boo.Lang;

/// <summary>
/// Passes the server's reply text, the first call argument, to a method that takes a string.
/// </summary>
[System.Serializable]
public class ServiceCallback : ICallable {
	private Action<string> m_handler;
	
	public ServiceCallback(Action<string> p_handler) {
		m_handler = p_handler;
	}
	
	public virtual object Call(object[] p_args) {
		m_handler(null != p_args && p_args.Length > 0 ? p_args[0] as string : null);
		return null;
	}
}
