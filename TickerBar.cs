using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A strip where its strings scroll by from right to left, one after the other, over and over.
/// onceStringMap keeps the one-off strings (promotions) given to it; they join the strings when
/// added with addString, and a string is never in the turn twice.
/// </summary>
[Serializable]
public class TickerBar : UIContainer
{
	[NonSerialized]
	public static float SPEED = 80;

	protected UnityScript.Lang.Array m_strings;
	protected Hashtable m_onceStringMap;
	protected UILabel m_label;
	protected int m_current;
	protected float m_startTime;

	public TickerBar() : base(true)
	{
		m_strings = new UnityScript.Lang.Array();
		m_onceStringMap = new Hashtable();
		m_label = new UILabel(true);
		m_label.name = "tickerLabel";
		m_label.wrap = false;
		m_label.alignment = TextAnchor.MiddleLeft;
		m_label.preservePos = true;
		addElement(m_label);
		m_startTime = Time.time;
	}

	public virtual UnityScript.Lang.Array strings
	{
		get { return m_strings; }
		set
		{
			m_strings = value;
			m_current = 0;
			m_startTime = Time.time;
		}
	}

	public virtual Hashtable onceStringMap
	{
		get { return m_onceStringMap; }
	}

	public virtual void addString(string p_string)
	{
		if (!((IList)m_strings).Contains(p_string))
		{
			m_strings.push(p_string);
		}
	}

	public virtual void addOnceString(string p_string)
	{
		m_onceStringMap[p_string] = p_string;
	}

	public override float height
	{
		get { return base.height; }
		set
		{
			base.height = value;
			m_label.height = value;
			m_label.size = (int)(value * 0.6f);
		}
	}

	/// <summary>
	/// The width the strings run across: the ticker's own, or its parent's when it has none.
	/// </summary>
	protected virtual float runWidth
	{
		get { return (0 < m_width || null == m_parent) ? m_width : m_parent.width; }
	}

	public override void update()
	{
		base.update();
		if (0 == m_strings.length)
		{
			m_label.text = string.Empty;
			return;
		}
		if (m_current >= m_strings.length)
		{
			m_current = 0;
		}
		string text = (null == m_strings[m_current]) ? string.Empty : m_strings[m_current].ToString();
		m_label.text = text;
		m_label.width = Mathf.Max(1, text.Length) * m_label.size;
		m_label.x = runWidth - (Time.time - m_startTime) * SPEED;
		if (m_label.x < -m_label.width)
		{
			m_current = (m_current + 1) % m_strings.length;
			m_startTime = Time.time;
		}
	}

	/// <summary>
	/// The label is drawn inside the strip's box, from its corner.
	/// </summary>
	public override void render()
	{
		if (!m_visible)
		{
			return;
		}
		Rect r = rect;
		GUI.BeginGroup(new Rect(r.x, r.y, runWidth * UIElement.s_screenXFactor, r.height));
		base.render();
		GUI.EndGroup();
	}
}
