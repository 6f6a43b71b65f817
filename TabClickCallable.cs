using System;
using Boo.Lang;

/// <summary>
/// Callable over a tab widget's click method: the tab button clicked. UITabWidget takes its tab
/// callback as a UIButton.OnClick, so it converts to one.
/// </summary>
[Serializable]
public sealed class TabClickCallable : ICallable
{
	private UIButton.OnClick m_target;

	public TabClickCallable(UIButton.OnClick p_target)
	{
		m_target = p_target;
	}

	public object Call(object[] p_args)
	{
		m_target((p_args != null && p_args.Length > 0) ? p_args[0] as UIButton : null);
		return null;
	}

	public static implicit operator UIButton.OnClick(TabClickCallable p_callable)
	{
		return p_callable.m_target;
	}
}
