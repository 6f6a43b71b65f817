using System;
using System.Collections;
using Boo.Lang;
using UnityEngine;

/// <summary>
/// A bar image filled from the left to percent (0 to 1) of its width; tweenFillTo moves the fill
/// there over time.
/// </summary>
[Serializable]
public class UIMeterFill : UIImage
{
	protected float m_percent;
	protected float m_fromPercent;
	protected float m_toPercent;
	protected float m_fillStart;
	protected float m_fillTime;
	protected bool m_filling;
	protected ICallable m_fillCallback;

	public UIMeterFill()
	{
		m_percent = 1;
	}

	public override void fromJSON(Hashtable p_obj, bool p_isChild)
	{
		base.fromJSON(p_obj, p_isChild);
		if (null != p_obj["percent"])
		{
			m_percent = toFloat(p_obj["percent"]);
		}
	}

	public virtual float percent
	{
		get { return m_percent; }
		set
		{
			m_filling = false;
			m_percent = Mathf.Max(0, Mathf.Min(value, 1));
		}
	}

	public virtual void tweenFillTo(float p_percent)
	{
		tweenFillTo(p_percent, 0.5f, null, 0);
	}

	public virtual void tweenFillTo(float p_percent, float p_time)
	{
		tweenFillTo(p_percent, p_time, null, 0);
	}

	/// <summary>
	/// Fills from where it is to p_percent in p_time seconds, starting p_delay seconds from now,
	/// then calls p_callback with this meter.
	/// </summary>
	public virtual void tweenFillTo(float p_percent, float p_time, ICallable p_callback, float p_delay)
	{
		m_fromPercent = m_percent;
		m_toPercent = Mathf.Max(0, Mathf.Min(p_percent, 1));
		m_fillStart = Time.time + p_delay;
		m_fillTime = p_time;
		m_fillCallback = p_callback;
		m_filling = true;
	}

	public override void update()
	{
		base.update();
		if (!m_filling || Time.time < m_fillStart)
		{
			return;
		}
		float t = (0 < m_fillTime) ? Mathf.Min((Time.time - m_fillStart) / m_fillTime, 1f) : 1f;
		m_percent = m_fromPercent + (m_toPercent - m_fromPercent) * t;
		if (1f <= t)
		{
			m_filling = false;
			if (null != m_fillCallback)
			{
				m_fillCallback.Call(new object[] { this });
			}
		}
	}

	public override void render()
	{
		if (!m_visible)
		{
			return;
		}
		if (null != (UnityEngine.Object)m_image && 0 < m_percent)
		{
			Rect r = drawRect;
			UIElement.m_drawColor.a = m_alpha;
			GUI.color = UIElement.m_drawColor;
			GUI.DrawTexture(new Rect(r.x, r.y, r.width * m_percent, r.height), m_image);
			GUI.color = Color.white;
		}
		renderChildren();
	}
}
