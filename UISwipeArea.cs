using System;
using System.Collections;
using Boo.Lang;
using UnityEngine;

/// <summary>
/// An invisible box that reads a finger (the mouse) on it. Pressing in it calls the click
/// callbacks (position), moving calls the drag callbacks (the move since the last one, in
/// pixels), and letting go calls the mouse-up callbacks, then the swipe callbacks (the whole move)
/// when it went far enough sideways, and then the fling callbacks (the distance the speed of the
/// finger carries on) when it was moving fast, or otherwise the fail callbacks (the whole move).
/// The events are not taken, so what lies under the box still gets them.
/// </summary>
[Serializable]
public class UISwipeArea : UIContainer
{
	[NonSerialized]
	public static float SWIPE_DISTANCE = 30;

	[NonSerialized]
	public static float FLING_SPEED = 600;

	[NonSerialized]
	public static float FLING_TIME = 0.25f;

	protected UnityScript.Lang.Array m_clickCallbacks;
	protected UnityScript.Lang.Array m_dragCallbacks;
	protected UnityScript.Lang.Array m_swipeCallbacks;
	protected UnityScript.Lang.Array m_failCallbacks;
	protected UnityScript.Lang.Array m_flingCallbacks;
	protected UnityScript.Lang.Array m_mouseUpCallbacks;

	protected bool m_down;
	protected Vector2 m_start;
	protected Vector2 m_last;
	protected Vector2 m_velocity;
	protected float m_lastTime;

	public UISwipeArea() : base(true)
	{
		m_clickCallbacks = new UnityScript.Lang.Array();
		m_dragCallbacks = new UnityScript.Lang.Array();
		m_swipeCallbacks = new UnityScript.Lang.Array();
		m_failCallbacks = new UnityScript.Lang.Array();
		m_flingCallbacks = new UnityScript.Lang.Array();
		m_mouseUpCallbacks = new UnityScript.Lang.Array();
	}

	public virtual void addClickCallback(ICallable p_callback)
	{
		m_clickCallbacks.push(p_callback);
	}

	public virtual void addDragCallback(ICallable p_callback)
	{
		m_dragCallbacks.push(p_callback);
	}

	public virtual void addSwipeCallback(ICallable p_callback)
	{
		m_swipeCallbacks.push(p_callback);
	}

	public virtual void addFailCallback(ICallable p_callback)
	{
		m_failCallbacks.push(p_callback);
	}

	public virtual void addFlingCallback(ICallable p_callback)
	{
		m_flingCallbacks.push(p_callback);
	}

	public virtual void addMouseUpCallback(ICallable p_callback)
	{
		m_mouseUpCallbacks.push(p_callback);
	}

	/// <summary>
	/// Drops every callback.
	/// </summary>
	public virtual void removeCallback()
	{
		m_clickCallbacks.Clear();
		m_dragCallbacks.Clear();
		m_swipeCallbacks.Clear();
		m_failCallbacks.Clear();
		m_flingCallbacks.Clear();
		m_mouseUpCallbacks.Clear();
	}

	public virtual bool isDown
	{
		get { return m_down; }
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
			m_last = pos;
			m_velocity = Vector2.zero;
			m_lastTime = Time.time;
			call(m_clickCallbacks, pos);
		}
		else if (m_down && EventType.MouseDrag == e.type)
		{
			drag(pos);
		}
		else if (m_down && EventType.MouseUp == e.type)
		{
			if (pos.x != m_last.x || pos.y != m_last.y)
			{
				drag(pos);
			}
			m_down = false;
			Vector2 total = pos - m_start;
			call(m_mouseUpCallbacks);
			if (Mathf.Abs(total.x) >= SWIPE_DISTANCE * UIElement.s_screenXFactor)
			{
				call(m_swipeCallbacks, total);
			}
			if (Mathf.Abs(m_velocity.x) >= FLING_SPEED * UIElement.s_screenXFactor)
			{
				call(m_flingCallbacks, m_velocity.x * FLING_TIME);
			}
			else
			{
				call(m_failCallbacks, total);
			}
		}
	}

	private void drag(Vector2 p_pos)
	{
		Vector2 delta = p_pos - m_last;
		float time = Time.time - m_lastTime;
		if (0 < time)
		{
			m_velocity = new Vector2(delta.x / time, delta.y / time);
		}
		m_last = p_pos;
		m_lastTime = Time.time;
		call(m_dragCallbacks, delta);
	}

	private void call(UnityScript.Lang.Array p_callbacks, params object[] p_args)
	{
		object[] callbacks = new object[p_callbacks.length];
		((ICollection)p_callbacks).CopyTo(callbacks, 0);
		for (int i = 0; i < callbacks.Length; i++)
		{
			(callbacks[i] as ICallable).Call(p_args);
		}
	}

	public override void dispose(bool p_deep)
	{
		removeCallback();
		base.dispose(p_deep);
	}
}
