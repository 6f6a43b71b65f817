using System;
using System.Collections;
using Boo.Lang;
using UnityEngine;

/// <summary>
/// A list of rows dragged up and down inside a box, over a list of data, with a few recycled rows
/// of cells. In a layout: "viewArea" ({x, y, width, height}: the box, in the list's coordinates),
/// "prototype" (one cell), "drawPoints" ([{x, y}, ...]: the cells of a row, from the row's top
/// left) and "separation" (the gap between rows). The cells of row set s, point p are renamed
/// with ".s,p", as "taskNameLabel.0,2"; callback(data, s, p) fills a cell each time it is given
/// data, and cells past the end of the data are hidden.
/// </summary>
[Serializable]
public class UISwipeListVertical : UIContainer
{
	[NonSerialized]
	private static int PADDING = 2;

	protected UnityScript.Lang.Array m_data;
	protected ICallable m_callback;
	protected UIContainer m_pane;
	protected UnityScript.Lang.Array m_drawPoints;
	protected UnityScript.Lang.Array m_hitTargets;
	protected Hashtable m_dataMap;
	protected Rect m_view;
	protected float m_pitch;
	protected int m_numSets;
	protected int m_firstRow;
	protected bool m_down;
	protected Vector2 m_last;

	public UISwipeListVertical() : base(true)
	{
		m_drawPoints = new UnityScript.Lang.Array();
		m_hitTargets = new UnityScript.Lang.Array();
		m_dataMap = new Hashtable();
		m_pane = new UIContainer(true);
		m_pane.name = "pane";
		m_pane.preservePos = true;
		m_firstRow = -1;
	}

	public override void fromJSON(Hashtable p_obj, bool p_isChild)
	{
		base.fromJSON(p_obj, p_isChild);
		Hashtable view = p_obj["viewArea"] as Hashtable;
		m_view = new Rect(toFloat(view["x"]), toFloat(view["y"]), toFloat(view["width"]), toFloat(view["height"]));
		Hashtable prototype = p_obj["prototype"] as Hashtable;
		float separation = (null == p_obj["separation"]) ? 0 : toFloat(p_obj["separation"]);
		float maxY = 0;
		ArrayList points = p_obj["drawPoints"] as ArrayList;
		for (int i = 0; i < points.Count; i++)
		{
			Hashtable point = points[i] as Hashtable;
			Vector2 drawPoint = new Vector2(toFloat(point["x"]), toFloat(point["y"]));
			m_drawPoints.push(drawPoint);
			maxY = Mathf.Max(maxY, drawPoint.y);
		}
		m_pitch = toFloat(prototype["height"]) + separation + maxY;
		m_numSets = (int)Mathf.Ceil(m_view.height / m_pitch) + PADDING;
		for (int i = 0; i < m_numSets; i++)
		{
			for (int j = 0; j < m_drawPoints.length; j++)
			{
				UIContainer cell = UIContainer.createUI(prototype, true, true);
				rename(cell, "." + i + "," + j);
				cell.visible = false;
				m_hitTargets.push(cell);
				m_pane.addElement(cell);
			}
		}
		base.addElement(m_pane);
	}

	public virtual UnityScript.Lang.Array data
	{
		get { return m_data; }
		set { m_data = value; }
	}

	/// <summary>
	/// Called as callback(data, set, point); a delegate or an ICallable.
	/// </summary>
	public virtual object callback
	{
		set { m_callback = UIElement.toCallable(value); }
	}

	/// <summary>
	/// Row sets of cells.
	/// </summary>
	public virtual int numHitTargets
	{
		get { return m_numSets; }
	}

	/// <summary>
	/// Cells in a row.
	/// </summary>
	public virtual int numItems
	{
		get { return m_drawPoints.length; }
	}

	/// <summary>
	/// The box in screen pixels.
	/// </summary>
	public virtual Rect viewRect
	{
		get
		{
			Rect r = rect;
			return new Rect(r.x + m_view.x * UIElement.s_screenXFactor, r.y + m_view.y * UIElement.s_screenYFactor, m_view.width * UIElement.s_screenXFactor, m_view.height * UIElement.s_screenYFactor);
		}
	}

	/// <summary>
	/// Back to the top; the next draw fills every row again.
	/// </summary>
	public virtual void reset()
	{
		m_pane.y = 0;
		m_firstRow = -1;
	}

	public virtual void draw()
	{
		m_firstRow = -1;
		layoutRows();
	}

	/// <summary>
	/// Puts row set k on row firstRow + k, where firstRow is the first row the scroll shows, and
	/// fills its cells when the rows moved.
	/// </summary>
	protected virtual void layoutRows()
	{
		int first = Mathf.Max(0, (int)Mathf.Floor(-m_pane.y / m_pitch));
		if (first == m_firstRow)
		{
			return;
		}
		m_firstRow = first;
		for (int k = 0; k < m_numSets; k++)
		{
			for (int j = 0; j < m_drawPoints.length; j++)
			{
				UIContainer cell = m_hitTargets[k * m_drawPoints.length + j] as UIContainer;
				Vector2 drawPoint = (Vector2)m_drawPoints[j];
				int index = (first + k) * m_drawPoints.length + j;
				cell.x = drawPoint.x;
				cell.y = (first + k) * m_pitch + drawPoint.y;
				m_dataMap[cell] = index;
				cell.visible = null != m_data && index < m_data.length;
				if (cell.visible && null != m_callback)
				{
					m_callback.Call(new object[] { m_data[index], k, j });
				}
			}
		}
	}

	/// <summary>
	/// The data index shown by the cell that holds p_container.
	/// </summary>
	public virtual int getIndex(UIContainer p_container)
	{
		UIContainer cell = p_container;
		while (null != cell && !m_dataMap.ContainsKey(cell))
		{
			cell = cell.parent;
		}
		return (null == cell) ? -1 : (int)m_dataMap[cell];
	}

	public virtual int getDataIndex(object p_data)
	{
		return (null == m_data) ? -1 : ((IList)m_data).IndexOf(p_data);
	}

	public virtual object getDataByIndex(int p_index)
	{
		if (null == m_data || p_index < 0 || p_index >= m_data.length)
		{
			return null;
		}
		return m_data[p_index];
	}

	public override void update()
	{
		Event e = Event.current;
		if (null != e && m_visible && m_enabled && null != m_data)
		{
			Vector2 pos = e.mousePosition;
			if (EventType.MouseDown == e.type && viewRect.Contains(pos))
			{
				m_down = true;
				m_last = pos;
			}
			else if (m_down && (EventType.MouseDrag == e.type || EventType.MouseUp == e.type))
			{
				int rows = (m_data.length + m_drawPoints.length - 1) / Mathf.Max(1, m_drawPoints.length);
				float top = Mathf.Min(0, m_view.height - rows * m_pitch);
				m_pane.y = Mathf.Max(top, Mathf.Min(0, m_pane.y + (pos.y - m_last.y) / UIElement.s_screenYFactor));
				m_last = pos;
				m_down = EventType.MouseUp != e.type;
				layoutRows();
			}
		}
		GUI.BeginGroup(viewRect);
		base.update();
		GUI.EndGroup();
	}

	/// <summary>
	/// The rows are drawn inside the box, whose corner is where the pane's coordinates start.
	/// </summary>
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

	public override void dispose(bool p_deep)
	{
		base.dispose(p_deep);
		m_data = null;
		m_callback = null;
		m_dataMap.Clear();
	}
}
