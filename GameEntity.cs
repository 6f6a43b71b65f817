using System;

/// <summary>
/// Base of what moves on the court, the players and the ball: an id, a court position in feet and
/// a heading.
/// </summary>
[System.Serializable]
public class GameEntity
{
	[System.NonSerialized]
	private static int s_nextId = 0;

	private int m_id;
	protected Vector2D m_position;
	protected Vector2D m_heading;

	public GameEntity()
	{
		m_id = s_nextId++;
		m_position = new Vector2D();
		m_heading = new Vector2D(1f, 0f);
	}

	public virtual int id
	{
		get { return m_id; }
	}

	public virtual Vector2D position2D
	{
		get { return m_position; }
	}

	public virtual Vector2D heading
	{
		get { return m_heading; }
	}

	/// <summary>
	/// Steps at most p_step feet toward p_target and faces the way it moved; true once there.
	/// </summary>
	public virtual bool moveToward(Vector2D p_target, double p_step)
	{
		double dx = p_target.x - m_position.x;
		double dy = p_target.y - m_position.y;
		double dist = Math.Sqrt(dx * dx + dy * dy);
		if (dist <= p_step || dist < 0.0001)
		{
			m_position.copy(p_target);
			return true;
		}
		m_heading.set(dx / dist, dy / dist);
		m_position.set(m_position.x + dx / dist * p_step, m_position.y + dy / dist * p_step);
		return false;
	}

	/// <summary>
	/// Turns to look at a point without moving.
	/// </summary>
	public virtual void face(Vector2D p_point)
	{
		double dx = p_point.x - m_position.x;
		double dy = p_point.y - m_position.y;
		double dist = Math.Sqrt(dx * dx + dy * dy);
		if (dist > 0.0001)
		{
			m_heading.set(dx / dist, dy / dist);
		}
	}
}
