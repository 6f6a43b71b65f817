using System;
using System.Collections;
using Boo.Lang;
using UnityEngine;

/// <summary>
/// An image drawn through a shader with colour properties (setColor, as "_PrimaryColor"), that
/// also reads a sideways swipe on it: the swipe callback gets 1 for a swipe to the right and -1
/// for one to the left. It keeps one swipe callback; adding one replaces the last.
/// </summary>
[Serializable]
public class UIShaderImage : UIImage
{
	[NonSerialized]
	public static float SWIPE_DISTANCE = 30;

	protected Hashtable m_colors;
	protected ICallable m_swipeCallback;
	protected bool m_down;
	protected Vector2 m_start;

	public UIShaderImage()
	{
		m_colors = new Hashtable();
	}

	public virtual void setColor(string p_property, Color p_color)
	{
		m_colors[p_property] = p_color;
	}

	public virtual Color getColor(string p_property)
	{
		return (null == m_colors[p_property]) ? Color.white : (Color)m_colors[p_property];
	}

	public virtual void addSwipeCallback(ICallable p_callback)
	{
		m_swipeCallback = p_callback;
	}

	public virtual void addSwipeCallback(Delegate p_callback)
	{
		addSwipeCallback(new CallableDelegate(p_callback));
	}

	public override void update()
	{
		base.update();
		Event e = Event.current;
		if (null == e || !m_visible || !m_enabled)
		{
			return;
		}
		Vector2 pos = e.mousePosition;
		if (EventType.MouseDown == e.type && rect.Contains(pos))
		{
			m_down = true;
			m_start = pos;
		}
		else if (m_down && EventType.MouseUp == e.type)
		{
			m_down = false;
			float distance = pos.x - m_start.x;
			if (Mathf.Abs(distance) >= SWIPE_DISTANCE * UIElement.s_screenXFactor && null != m_swipeCallback)
			{
				e.type = EventType.Used;
				m_swipeCallback.Call(new object[] { (0 < distance) ? 1 : -1 });
			}
		}
	}
}
