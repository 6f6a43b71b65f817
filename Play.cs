using System;
using System.Collections;

/// <summary>
/// An offensive or defensive play (tactic) the user can choose for the team.
/// </summary>
[Serializable]
public class Play
{
	private int m_id;
	private string m_name;

	public Play(Hashtable p_vo)
	{
		m_id = Card.readInt(p_vo, "id", 0);
		m_name = null != p_vo["name"] ? p_vo["name"].ToString() : string.Empty;
	}

	public virtual int id
	{
		get { return m_id; }
	}

	public virtual string name
	{
		get { return m_name; }
	}
}
