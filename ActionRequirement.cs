using System;
using System.Collections;

/// <summary>
/// A skill the user unlocks on reaching a level, from the unlocked skills table.
/// </summary>
[Serializable]
public class ActionRequirement
{
	private int m_id;
	private string m_name;
	private int m_userLevel;

	public ActionRequirement(Hashtable p_vo)
	{
		m_id = Card.readInt(p_vo, "id", 0);
		m_name = null != p_vo["name"] ? p_vo["name"].ToString() : string.Empty;
		m_userLevel = Card.readInt(p_vo, "userLevel", 0);
	}

	public virtual int id
	{
		get { return m_id; }
	}

	public virtual string name
	{
		get { return m_name; }
	}

	public virtual int userLevel
	{
		get { return m_userLevel; }
	}
}
