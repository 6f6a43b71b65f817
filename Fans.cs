using System;
using System.Collections;

/// <summary>
/// The user's fans (user.fans): how many the team has and how many it can have.
/// </summary>
[Serializable]
public class Fans
{
	private int m_currFans;
	private int m_maxFans;

	public Fans()
	{
	}

	public virtual void assignVo(Hashtable p_vo)
	{
		m_currFans = Card.readInt(p_vo, "currFans", m_currFans);
		m_maxFans = Card.readInt(p_vo, "maxFans", m_maxFans);
	}

	public virtual int currFans
	{
		get { return m_currFans; }
		set { m_currFans = value; }
	}

	public virtual int maxFans
	{
		get { return m_maxFans; }
		set { m_maxFans = value; }
	}
}
