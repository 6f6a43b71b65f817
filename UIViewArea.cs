using System;
using UnityEngine;

/// <summary>
/// A window onto its children: they are drawn (and take input) inside a GUI group over the area's
/// box, so nothing shows outside it, and the box's corner is where their screen positions start.
/// For its children the area stands at its own offset plus the screen margin (s_fixedX), which is
/// what UISwipeList moves its pane back by, so the pane's cells are placed from the box's corner.
/// zeroCoords keeps the box where it is while the area's x and y go to 0.
/// </summary>
[Serializable]
public class UIViewArea : UIContainer
{
	protected float m_viewX;
	protected float m_viewY;

	public UIViewArea() : base(true)
	{
	}

	/// <summary>
	/// Moves the area's x and y into the box's own offset and sets them to 0.
	/// </summary>
	public virtual void zeroCoords()
	{
		m_viewX += m_x;
		m_viewY += m_y;
		m_x = 0;
		m_y = 0;
	}

	public override float absoluteX
	{
		get { return m_viewX + m_x + UIElement.s_fixedX / UIElement.s_screenXFactor; }
	}

	public override float absoluteY
	{
		get { return m_viewY + m_y; }
	}

	/// <summary>
	/// The box inside its own group: from (0, 0), in screen pixels.
	/// </summary>
	public override Rect rect
	{
		get { return new Rect(0, 0, m_width * UIElement.s_screenXFactor, m_height * UIElement.s_screenYFactor); }
	}

	/// <summary>
	/// The box on the screen, in pixels: the group its children are drawn in.
	/// </summary>
	public virtual Rect viewRect
	{
		get
		{
			float parentX = (null == m_parent) ? 0 : m_parent.absoluteX;
			float parentY = (null == m_parent) ? 0 : m_parent.absoluteY;
			return new Rect((parentX + m_viewX + m_x) * UIElement.s_screenXFactor, (parentY + m_viewY + m_y) * UIElement.s_screenYFactor, m_width * UIElement.s_screenXFactor, m_height * UIElement.s_screenYFactor);
		}
	}

	public override void update()
	{
		GUI.BeginGroup(viewRect);
		base.update();
		GUI.EndGroup();
	}

	public override void render()
	{
		if (!m_visible)
		{
			return;
		}
		GUI.BeginGroup(viewRect);
		base.render();
		GUI.EndGroup();
	}
}
