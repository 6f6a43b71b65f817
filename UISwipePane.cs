using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A box whose content (pane) is dragged up and down inside it. Children added to it, in code or
/// in its layout, go on the pane, with coordinates from the box's top left; they show only inside
/// the box. totalHeight is the content's height: the pane scrolls from 0 up to totalHeight minus
/// the box's height.
/// </summary>
[Serializable]
public class UISwipePane : UIContainer
{
	protected UIContainer m_pane;
	protected float m_totalHeight;
	protected bool m_down;
	protected Vector2 m_last;

	public UISwipePane() : base(true)
	{
		m_pane = new UIContainer(true);
		m_pane.name = "pane";
		m_pane.preservePos = true;
		base.addElement(m_pane);
	}

	public override void addElement(UIContainer p_child)
	{
		m_pane.addElement(p_child);
	}

	public virtual UIContainer pane
	{
		get { return m_pane; }
	}

	public virtual float totalHeight
	{
		get { return m_totalHeight; }
		set { m_totalHeight = value; }
	}

	/// <summary>
	/// Takes the content's height from the lowest bottom edge of the pane's children.
	/// </summary>
	public virtual void calculateMaxHeight()
	{
		float bottom = 0;
		for (int i = 0; i < m_pane.numChildren; i++)
		{
			UIContainer child = m_pane.getChildAt(i);
			bottom = Mathf.Max(bottom, child.y + child.height);
		}
		m_totalHeight = bottom;
	}

	/// <summary>
	/// Lets the pane scroll p_max beyond the box.
	/// </summary>
	public virtual void autoFixMaxHeight(float p_max)
	{
		m_totalHeight = height + p_max;
	}

	public override void update()
	{
		Event e = Event.current;
		if (null != e && m_visible && m_enabled)
		{
			Vector2 pos = e.mousePosition;
			if (EventType.MouseDown == e.type && rect.Contains(pos))
			{
				m_down = true;
				m_last = pos;
			}
			else if (m_down && (EventType.MouseDrag == e.type || EventType.MouseUp == e.type))
			{
				float top = Mathf.Min(0, height - m_totalHeight);
				m_pane.y = Mathf.Max(top, Mathf.Min(0, m_pane.y + (pos.y - m_last.y) / UIElement.s_screenYFactor));
				m_last = pos;
				m_down = EventType.MouseUp != e.type;
			}
		}
		GUI.BeginGroup(rect);
		base.update();
		GUI.EndGroup();
	}

	public override void render()
	{
		if (!m_visible)
		{
			return;
		}
		GUI.BeginGroup(rect);
		base.render();
		GUI.EndGroup();
	}
}
