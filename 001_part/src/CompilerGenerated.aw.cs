using System;
using Boo.Lang;

namespace CompilerGenerated
{
	/// <summary>
	/// Callable over a method taking the clicked button (click callbacks).
	/// </summary>
	[Serializable]
	public sealed class aw : ICallable
	{
		private Action<UIButton> m_target;

		public aw(Action<UIButton> p_target)
		{
			m_target = p_target;
		}

		public object Call(object[] p_args)
		{
			m_target(arg(p_args, 0) as UIButton);
			return null;
		}

		private static object arg(object[] p_args, int p_index)
		{
			return (p_args != null && p_index < p_args.Length) ? p_args[p_index] : null;
		}
	}
}
