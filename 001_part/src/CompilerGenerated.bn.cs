using System;
using System.Collections;
using Boo.Lang;

namespace CompilerGenerated
{
	/// <summary>
	/// Callable over a method taking the cards a choose popup closed with (cards as keys).
	/// </summary>
	[Serializable]
	public sealed class bn : ICallable
	{
		private Action<Hashtable> m_target;

		public bn(Action<Hashtable> p_target)
		{
			m_target = p_target;
		}

		public object Call(object[] p_args)
		{
			m_target(arg(p_args, 0) as Hashtable);
			return null;
		}

		private static object arg(object[] p_args, int p_index)
		{
			return (p_args != null && p_index < p_args.Length) ? p_args[p_index] : null;
		}
	}
}
