using System;
using Boo.Lang;

namespace CompilerGenerated
{
	/// <summary>
	/// Callable over a method taking the server's reply text (service callbacks).
	/// </summary>
	[Serializable]
	public class av : ICallable
	{
		private Action<string> m_target;

		public av(Action<string> p_target)
		{
			m_target = p_target;
		}

		public object Call(object[] p_args)
		{
			object text = arg(p_args, 0);
			m_target(text == null ? null : text.ToString());
			return null;
		}

		private static object arg(object[] p_args, int p_index)
		{
			return (p_args != null && p_index < p_args.Length) ? p_args[p_index] : null;
		}
	}
}
