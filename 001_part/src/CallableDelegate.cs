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
	/// takes, missing ones as null.
	/// </summary>
	public CallableDelegate(Delegate p_target) : this(args => p_target.DynamicInvoke(fit(args, p_target.Method.GetParameters().Length))) {
	}

	private static object[] fit(object[] p_args, int p_count) {
		object[] args = new object[p_count];
		if (null != p_args) {
			Array.Copy(p_args, args, Math.Min(p_count, p_args.Length));
		}
		return args;
	}

	public object Call(object[] args) {
		return m_function(args);
	}
}
