using System;
using System.Collections;
using Boo.Lang;
using UnityEngine;

/// <summary>
/// A page of cells over a list of data. In a layout: "prototype" (the element of one cell) and
/// "drawPoints" ([{x, y}, ...], one cell at each point, in the table's coordinates). Each cell and
/// everything in it is renamed with DELIMITER and the cell number, as "cardBackground.2". draw
/// shows page currPage: cell i gets data[currPage * numElements + i] through callback(data, i),
/// and cells past the end of the data are hidden.
/// </summary>
[Serializable]
public class UIPageTable : UIContainer
{
	[NonSerialized]
	public static string DELIMITER = ".";

	protected UnityScript.Lang.Array m_data;
	protected UnityScript.Lang.Array m_drawPoints;
	protected UnityScript.Lang.Array m_cells;
	protected ICallable m_callback;
	protected int m_currPage;

	public UIPageTable() : base(true)
	{
		m_drawPoints = new UnityScript.Lang.Array();
		m_cells = new UnityScript.Lang.Array();
	}

	public override void fromJSON(Hashtable p_obj, bool p_isChild)
	{
		Hashtable prototype = p_obj["prototype"] as Hashtable;
		ArrayList points = p_obj["drawPoints"] as ArrayList;
		if (null != prototype && null != points)
		{
			for (int i = 0; i < points.Count; i++)
			{
				Hashtable point = points[i] as Hashtable;
				Vector2 drawPoint = new Vector2(UIContainer.toFloat(point["x"]), UIContainer.toFloat(point["y"]));
				m_drawPoints.push(drawPoint);
				UIContainer cell = UIContainer.createUI(prototype, true, true);
				cell.x = drawPoint.x;
				cell.y = drawPoint.y;
				rename(cell, DELIMITER + i);
				m_cells.push(cell);
				addElement(cell);
			}
		}
		base.fromJSON(p_obj, p_isChild);
	}

	public virtual UnityScript.Lang.Array data
	{
		get { return m_data; }
		set { m_data = value; }
	}

	/// <summary>
	/// Called as callback(data, cell index) for each shown cell; a delegate or an ICallable.
	/// </summary>
	public virtual object callback
	{
		set { m_callback = UIElement.toCallable(value); }
	}

	/// <summary>
	/// The cells' positions (Vector2).
	/// </summary>
	public virtual UnityScript.Lang.Array drawPoints
	{
		get { return m_drawPoints; }
	}

	/// <summary>
	/// Cells on a page.
	/// </summary>
	public virtual int numElements
	{
		get { return m_cells.length; }
	}

	public virtual int numPages
	{
		get { return (null == m_data || 0 == m_cells.length) ? 0 : (m_data.length + m_cells.length - 1) / m_cells.length; }
	}

	public virtual int currPage
	{
		get { return m_currPage; }
		set { m_currPage = value; }
	}

	public virtual void changePage(int p_page)
	{
		m_currPage = Mathf.Max(0, Mathf.Min(p_page, numPages - 1));
		draw();
	}

	public virtual void draw()
	{
		for (int i = 0; i < m_cells.length; i++)
		{
			UIContainer cell = m_cells[i] as UIContainer;
			int index = m_currPage * m_cells.length + i;
			cell.visible = null != m_data && index < m_data.length;
			if (cell.visible && null != m_callback)
			{
				m_callback.Call(new object[] { m_data[index], i });
			}
		}
	}

	/// <summary>
	/// The data shown in cell p_index on the current page, or null.
	/// </summary>
	public virtual object getDataByHitIndex(int p_index)
	{
		int index = m_currPage * m_cells.length + p_index;
		return (null != m_data && 0 <= index && index < m_data.length) ? m_data[index] : null;
	}

	public override void dispose(bool p_deep)
	{
		base.dispose(p_deep);
		m_data = null;
		m_callback = null;
		m_cells.Clear();
	}
}
