using System;
using System.Collections;

/// <summary>
/// An operation event (activity) from the server: its type as in OperationEventType and the time
/// it runs, from startTime to endTime (milliseconds since 1970).
/// </summary>
[Serializable]
public class OperationEventVo
{
	private int m_id;
	private int m_type;
	private long m_startTime;
	private long m_endTime;

	public OperationEventVo()
	{
	}

	public virtual void deserialize(Hashtable p_vo)
	{
		m_id = Card.readInt(p_vo, "id", m_id);
		m_type = Card.readInt(p_vo, "type", m_type);
		if (null != p_vo["startTime"])
			m_startTime = Convert.ToInt64(p_vo["startTime"]);
		if (null != p_vo["endTime"])
			m_endTime = Convert.ToInt64(p_vo["endTime"]);
	}

	/// <summary>
	/// True while the present time is within the event's time.
	/// </summary>
	public virtual bool isRunning()
	{
		long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		return now >= m_startTime && now <= m_endTime;
	}

	public virtual int id
	{
		get { return m_id; }
	}

	public virtual int type
	{
		get { return m_type; }
	}
}
