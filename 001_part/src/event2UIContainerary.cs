using System;

/// <summary>
/// Callable over a service reply: the JSON text the server answered.
/// </summary>
[Serializable]
public sealed class event2UIContainerary : CompilerGenerated.av
{
	public event2UIContainerary(Action<string> p_target) : base(p_target)
	{
	}
}
