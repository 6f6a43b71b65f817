using System;
using Boo.Lang;

//wraps a delegate so it can be passed where a callable is expected.
public class CallableDelegate : ICallable {
	private Func<object[], object> m_function;

	public CallableDelegate(Func<object[], object> p_function) {
		m_function = p_function;
	}

	public CallableDelegate(Delegate p_target) : this(args => p_target.DynamicInvoke(args)) {
	}

	public object Call(object[] args) {
		return m_function(args);
	}
}
