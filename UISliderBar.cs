using System;
using System.Collections;
using Boo.Lang;
using UnityEngine;

/// <summary>
/// A bar (its image) with a knob that rests on one of its draw points. In a layout: "drawPoints"
/// ([{x, y}, ...], knob positions in the bar's coordinates) and "knob" (the knob's element). The
/// knob follows a finger dragged on the bar; letting go puts it on the draw point nearest the
/// finger, sets currIndex and calls the snap callbacks with the bar. snapToDrawPoint moves it
/// without calling them.
/// </summary>
[Serializable]
public class UISliderBar : UIImage
{
	protected UnityScript.Lang.Array m_drawPoints;
	protected UnityScript.Lang.Array m_snapCallbacks;
	protected UIContainer m_knob;
	protected int m_currIndex;
	protected bool m_dragging;

	public UISliderBar()
	{
		m_drawPoints = new UnityScript.Lang.Array();
		m_snapCallbacks = new UnityScript.Lang.Array();
	}

	public override void fromJSON(Hashtable p_obj, bool p_isChild)
	{
		base.fromJSON(p_obj, p_isChild);
		ArrayList points = p_obj["drawPoints"] as ArrayList;
		if (null != points)
		{
			for (int i = 0; i < points.Count; i++)
			{
				Hashtable point = points[i] as Hashtable;
				m_drawPoints.push(new Vector2(toFloat(point["x"]), toFloat(point["y"])));
			}
		}
		if (null != p_obj["knob"])
		{
			m_knob = UIContainer.createUI(p_obj["knob"] as Hashtable, true);
			addElement(m_knob);
		}
		snapToDrawPoint(m_currIndex);
	}

	public virtual void addSnapCallback(ICallable p_callback)
	{
		m_snapCallbacks.push(p_callback);
	}

	public virtual void addSnapCallback(Delegate p_callback)
	{
		addSnapCallback(new CallableDelegate(p_callback));
	}

	public virtual int currIndex
	{
		get { return m_currIndex; }
	}

	public virtual UnityScript.Lang.Array drawPoints
	{
		get { return m_drawPoints; }
	}

	public virtual void snapToDrawPoint(int p_index)
	{
		m_currIndex = p_index;
		if (null != m_knob && p_index < m_drawPoints.length)
		{
			Vector2 point = (Vector2)m_drawPoints[p_index];
			m_knob.x = point.x;
			m_knob.y = point.y;
		}
	}

	public override void update()
	{
		base.update();
		Event e = Event.current;
		if (null == e || !m_visible || !m_enabled || 0 == m_drawPoints.length)
		{
			return;
		}
		Vector2 pos = e.mousePosition;
		float localX = pos.x / UIElement.s_screenXFactor - absoluteX;
		if (EventType.MouseDown == e.type && rect.Contains(pos))
		{
			e.type = EventType.Used;
			m_dragging = true;
		}
		else if (m_dragging && EventType.MouseDrag == e.type)
		{
			if (null != m_knob)
			{
				float first = ((Vector2)m_drawPoints[0]).x;
				float last = ((Vector2)m_drawPoints[m_drawPoints.length - 1]).x;
				m_knob.x = Mathf.Max(Mathf.Min(first, last), Mathf.Min(Mathf.Max(first, last), localX - m_knob.width * 0.5f));
			}
		}
		else if (m_dragging && EventType.MouseUp == e.type)
		{
			e.type = EventType.Used;
			m_dragging = false;
			float knobWidth = (null == m_knob) ? 0 : m_knob.width;
			int nearest = 0;
			for (int i = 1; i < m_drawPoints.length; i++)
			{
				float distance = Mathf.Abs(((Vector2)m_drawPoints[i]).x + knobWidth * 0.5f - localX);
				if (distance < Mathf.Abs(((Vector2)m_drawPoints[nearest]).x + knobWidth * 0.5f - localX))
				{
					nearest = i;
				}
			}
			snapToDrawPoint(nearest);
			object[] callbacks = new object[m_snapCallbacks.length];
			((ICollection)m_snapCallbacks).CopyTo(callbacks, 0);
			for (int i = 0; i < callbacks.Length; i++)
			{
				(callbacks[i] as ICallable).Call(new object[] { this });
			}
		}
	}

	public override void dispose(bool p_deep)
	{
		base.dispose(p_deep);
		m_snapCallbacks.Clear();
	}
}
