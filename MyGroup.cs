using System;
using System.Collections;
using Array = UnityScript.Lang.Array;

/// <summary>
/// The user's PvP group as the ranking screen shows it: the group number, the time left before it
/// is settled, the current and next group, the groups passed and the group's ranking rows (each a
/// hashtable with teamLevel, teamName, teamLogo, offenseWin, defenseWin and cups).
/// </summary>
[Serializable]
public class MyGroup
{
	private int m_pvpGroup;
	private int m_expiredDays;
	private int m_expiredHours;
	private Hashtable m_curGroup;
	private Hashtable m_nextGroup;
	private Array m_passedGroups;
	private Array m_rankings;

	public MyGroup()
	{
		m_passedGroups = new Array();
		m_rankings = new Array();
	}

	public virtual void assignVo(Hashtable p_vo)
	{
		m_pvpGroup = Card.readInt(p_vo, "pvpGroup", m_pvpGroup);
		m_expiredDays = Card.readInt(p_vo, "expiredDays", m_expiredDays);
		m_expiredHours = Card.readInt(p_vo, "expiredHours", m_expiredHours);
		m_curGroup = p_vo["curGroup"] as Hashtable;
		m_nextGroup = p_vo["nextGroup"] as Hashtable;
		if (null != p_vo["passedGroups"])
			m_passedGroups = new Array(p_vo["passedGroups"] as ArrayList);
		if (null != p_vo["rankings"])
			m_rankings = new Array(p_vo["rankings"] as ArrayList);
	}

	public virtual int pvpGroup
	{
		get { return m_pvpGroup; }
	}

	public virtual int expiredDays
	{
		get { return m_expiredDays; }
	}

	public virtual int expiredHours
	{
		get { return m_expiredHours; }
	}

	public virtual Hashtable curGroup
	{
		get { return m_curGroup; }
	}

	public virtual Hashtable nextGroup
	{
		get { return m_nextGroup; }
	}

	public virtual Array passedGroups
	{
		get { return m_passedGroups; }
	}

	public virtual Array rankings
	{
		get { return m_rankings; }
	}
}
