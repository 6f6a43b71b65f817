using System;
using Boo.Lang;

namespace CompilerGenerated
{
	/// <summary>
	/// Callable over a method with no arguments (tween ends, return and close callbacks); arguments are ignored.
	/// </summary>
	[Serializable]
	public sealed class ar : ICallable
	{
		private Action m_target;

		public ar(Action p_target)
		{
			m_target = p_target;
		}

		public object Call(object[] p_args)
		{
			m_target();
			return null;
		}
	}
}
