using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Follows a swipe on the screen and finds the swipe arrow it draws: the one whose direction on
/// screen (from its start player to its end) the swipe follows best.
/// </summary>
[System.Serializable]
public class GestureParser
{
	/// <summary>Cosine a swipe has to reach against an arrow (about 35 degrees off).</summary>
	[System.NonSerialized]
	private static double MIN_SCORE = 0.8;
	/// <summary>Shortest swipe, in screen pixels at factor 1.</summary>
	[System.NonSerialized]
	private static double MIN_LENGTH = 40;

	private Court3D m_court;
	private List<Vector2> m_points;
	private Vector2D m_start;
	private Vector2D m_end;

	public GestureParser(Court3D p_court)
	{
		m_court = p_court;
		m_points = new List<Vector2>();
		m_start = new Vector2D();
		m_end = new Vector2D();
	}

	public virtual void addPoint(Vector2 p_point)
	{
		m_points.Add(p_point);
	}

	public virtual void clearPoints()
	{
		m_points.Clear();
	}

	/// <summary>
	/// Scores every candidate against the swipe so far.
	/// </summary>
	public virtual void parseCurrentSwipe(List<GestureArrow> p_candidates)
	{
		for (int i = 0; i < p_candidates.Count; i++)
		{
			p_candidates[i].matchScore = score(p_candidates[i]);
		}
	}

	/// <summary>
	/// The best scoring candidate, or null when the swipe is too short or follows none well enough.
	/// </summary>
	public virtual GestureArrow checkSwipeGesture(List<GestureArrow> p_candidates)
	{
		if (m_points.Count < 2 || swipeLength() < MIN_LENGTH * UIElement.XFactor)
		{
			return null;
		}
		parseCurrentSwipe(p_candidates);
		GestureArrow best = null;
		for (int i = 0; i < p_candidates.Count; i++)
		{
			GestureArrow arrow = p_candidates[i];
			if (arrow.matchScore >= MIN_SCORE && (null == best || arrow.matchScore > best.matchScore))
			{
				best = arrow;
			}
		}
		return best;
	}

	private double swipeLength()
	{
		return Vector2.Distance(m_points[0], m_points[m_points.Count - 1]);
	}

	private double score(GestureArrow p_arrow)
	{
		if (m_points.Count < 2 || null == m_court)
		{
			return -1;
		}
		Vector2 first = m_points[0];
		Vector2 last = m_points[m_points.Count - 1];
		double sx = last.x - first.x;
		double sy = last.y - first.y;
		double swipe = System.Math.Sqrt(sx * sx + sy * sy);
		p_arrow.getStart(m_start);
		p_arrow.getEnd(m_end);
		m_court.getScreenLocation(m_start, m_start);
		m_court.getScreenLocation(m_end, m_end);
		double ax = m_end.x - m_start.x;
		double ay = m_end.y - m_start.y;
		double arrow = System.Math.Sqrt(ax * ax + ay * ay);
		if (swipe < 0.0001 || arrow < 0.0001)
		{
			return -1;
		}
		return (sx * ax + sy * ay) / (swipe * arrow);
	}
}
