using System;
using System.Collections;

/// <summary>
/// Callable over a swipe-list row filler: the row's data, its set and its index.
/// </summary>
[Serializable]
public sealed class event3oht : dataBackF
{
	public event3oht(Action<Hashtable, int, int> p_target) : base(p_target)
	{
	}
}
