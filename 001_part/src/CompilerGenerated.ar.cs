using System;

namespace CompilerGenerated
{
	/// <summary>
	/// Callable over a method with no arguments (tween ends, return and close callbacks); arguments are ignored.
	/// </summary>
	[Serializable]
	public sealed class ar : ActionCallable
	{
		public ar(Action p_target) : base(p_target)
		{
		}
	}
}
