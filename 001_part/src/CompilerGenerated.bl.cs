using System;
using Boo.Lang;

namespace CompilerGenerated
{
	/// <summary>
	/// Callable over a method taking the slider bar that snapped.
	/// </summary>
	[Serializable]
	public sealed class bl : ICallable
	{
		private Action<UISliderBar> m_target;

		public bl(Action<UISliderBar> p_target)
		{
			m_target = p_target;
		}

		public object Call(object[] p_args)
		{
			m_target(arg(p_args, 0) as UISliderBar);
			return null;
		}

		private static object arg(object[] p_args, int p_index)
		{
			return (p_args != null && p_index < p_args.Length) ? p_args[p_index] : null;
		}
	}
}
