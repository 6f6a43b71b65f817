/// <summary>
/// The decision window of a match: while it is not full the match runs in slow motion and the human
/// team's action tags are up. It fills with real (unscaled) milliseconds.
/// </summary>
[System.Serializable]
public class TimeBar
{
	private double m_durationMS;
	private double m_elapsedMS;
	private bool m_running;

	public TimeBar(double p_durationMS)
	{
		m_durationMS = p_durationMS;
		fill();
	}

	/// <summary>
	/// 0 when just opened, 1 when full (no decision open).
	/// </summary>
	public virtual float fillPercent()
	{
		if (m_elapsedMS >= m_durationMS)
		{
			return 1f;
		}
		return (float)(m_elapsedMS / m_durationMS);
	}

	/// <summary>
	/// Empties the bar; p_start says whether it fills from now on or waits for start().
	/// </summary>
	public virtual void reset(bool p_start)
	{
		m_elapsedMS = 0;
		m_running = p_start;
	}

	/// <summary>
	/// Ends the window at once.
	/// </summary>
	public virtual void fill()
	{
		m_elapsedMS = m_durationMS;
		m_running = false;
	}

	public virtual void update(double p_milliseconds)
	{
		if (!m_running)
		{
			return;
		}
		m_elapsedMS += p_milliseconds;
		if (m_elapsedMS >= m_durationMS)
		{
			fill();
		}
	}
}
