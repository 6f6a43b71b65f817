using System;
using System.Collections;
using Array = UnityScript.Lang.Array;

/// <summary>
/// The user's assistant (user.assistant): achievement and activity task lists, the VIP progress
/// (vipVo) and the scout search. scoutsSearchVo holds the search costs (searchCostVo); searchVo the
/// scout search being decided, with the players found (playerVos) and the signing costs and times
/// (signCostVo), and sec the seconds left to decide, below 0 when no search is open.
/// </summary>
[Serializable]
public class Assistant
{
	private Array m_achievementVos;
	private Array m_activityVos;
	private Hashtable m_vipVo;
	private Hashtable m_scoutsSearchVo;
	private Hashtable m_searchVo;
	private double m_sec;
	private string m_flipCardName;
	private bool m_newAchievement;
	private bool m_newActivity;

	public Assistant()
	{
		m_achievementVos = new Array();
		m_activityVos = new Array();
		m_vipVo = new Hashtable();
		m_scoutsSearchVo = new Hashtable();
		m_sec = -1;
		m_flipCardName = "cardImage1";
	}

	/// <summary>
	/// Fills the lists from the assistant answer: achievementVos, activityVos, vipVo,
	/// scoutsSearchVo and, when a search is still open, searchVo.
	/// </summary>
	public virtual void assignVo(Hashtable p_vo)
	{
		if (null != p_vo["achievementVos"])
			m_achievementVos = new Array(p_vo["achievementVos"] as ArrayList);
		if (null != p_vo["activityVos"])
			m_activityVos = new Array(p_vo["activityVos"] as ArrayList);
		if (null != p_vo["vipVo"])
			m_vipVo = p_vo["vipVo"] as Hashtable;
		if (null != p_vo["scoutsSearchVo"])
			m_scoutsSearchVo = p_vo["scoutsSearchVo"] as Hashtable;
		m_searchVo = p_vo["searchVo"] as Hashtable;
		m_sec = -1;
		if (null != m_searchVo && null != m_searchVo["signCostVo"])
		{
			Hashtable signCostVo = m_searchVo["signCostVo"] as Hashtable;
			DateTime end = DateConverter.instance().convertToDateTime(Convert.ToInt64(signCostVo["nextUpdateTimestamp"]));
			m_sec = (end - DateTime.Now).TotalSeconds;
		}
		setNewAssistant(p_vo);
	}

	/// <summary>
	/// Reads the newAchievement and newActivity flags, which mark tasks with rewards to collect.
	/// </summary>
	public virtual void setNewAssistant(Hashtable p_vo)
	{
		if (null != p_vo["newAchievement"])
			m_newAchievement = Convert.ToBoolean(p_vo["newAchievement"]);
		if (null != p_vo["newActivity"])
			m_newActivity = Convert.ToBoolean(p_vo["newActivity"]);
	}

	public virtual void setSearchVo(Hashtable p_vo)
	{
		m_searchVo = p_vo;
	}

	public virtual Array achievementVos
	{
		get { return m_achievementVos; }
	}

	public virtual Array activityVos
	{
		get { return m_activityVos; }
	}

	public virtual Hashtable vipVo
	{
		get { return m_vipVo; }
	}

	public virtual Hashtable scoutsSearchVo
	{
		get { return m_scoutsSearchVo; }
	}

	public virtual Hashtable searchVo
	{
		get { return m_searchVo; }
		set { m_searchVo = value; }
	}

	public virtual double sec
	{
		get { return m_sec; }
		set { m_sec = value; }
	}

	/// <summary>
	/// The name of the scout card the player turned over.
	/// </summary>
	public virtual string flipCardName
	{
		get { return m_flipCardName; }
		set { m_flipCardName = value; }
	}

	public virtual bool newAchievement
	{
		get { return m_newAchievement; }
	}

	public virtual bool newActivity
	{
		get { return m_newActivity; }
	}
}
