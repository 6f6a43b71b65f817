using System;
using Boo.Lang;

//wraps a delegate so it can be passed where a callable is expected.
public class CallableDelegate : ICallable {
	private Func<object[], object> m_function;

	public CallableDelegate(Func<object[], object> p_function) {
		m_function = p_function;
	}

	/// <summary>
	/// A method passed where a callable is expected: it gets as many of the call's arguments as it
	/// takes, missing ones as null (see UICallable).
	/// </summary>
	public CallableDelegate(Delegate p_target) : this(new UICallable(p_target).Call) {
	}

	public object Call(object[] args) {
		return m_function(args);
	}
}
