/*
 * Holds one team's fields as read from a server hashtable and lets the game change them locally
 * through setters. assignVo merges: a key that is missing from the table leaves its field as it
 * was, so a partial reply updates only what it holds.
 */
using System;
using System.Collections;

/// <summary>
/// A team as the server sends it (teamVo): name, logo, jersey and colours, level, rating, record
/// and the chosen offensive and defensive plays.
/// </summary>
[Serializable]
public class BaseTeamVo
{
	private string m_teamName;
	private int m_logoId;
	private int m_jerseyId;
	private int m_primaryColorId;
	private int m_secondaryColorId;
	private int m_level;
	private int m_rating;
	private int m_win;
	private int m_loss;
	private int m_tacticOffenseId;
	private int m_tacticDefenseId;

	/// <summary>
	/// The name starts empty so it is never null, even before assignVo runs.
	/// </summary>
	public BaseTeamVo()
	{
		m_teamName = string.Empty;
		// A team not yet created starts at the first level.
		m_level = 1;
	}

	/// <summary>
	/// Can be called again on the same object; with an empty table every field keeps its value.
	/// </summary>
	public virtual void assignVo(Hashtable p_vo)
	{
		// Any non-null value is turned into text with ToString, so a number stored under this key
		// becomes its digits.
		if (null != p_vo["teamName"])
			m_teamName = p_vo["teamName"].ToString();
		m_logoId = Card.readInt(p_vo, "logoId", m_logoId);
		m_jerseyId = Card.readInt(p_vo, "jerseyId", m_jerseyId);
		// The keys are primaryColor and secondaryColor, without the Id ending that the fields
		// have.
		m_primaryColorId = Card.readInt(p_vo, "primaryColor", m_primaryColorId);
		m_secondaryColorId = Card.readInt(p_vo, "secondaryColor", m_secondaryColorId);
		// A missing level key keeps the 1 set by the constructor.
		m_level = Card.readInt(p_vo, "level", m_level);
		m_rating = Card.readInt(p_vo, "rating", m_rating);
		m_win = Card.readInt(p_vo, "win", m_win);
		m_loss = Card.readInt(p_vo, "loss", m_loss);
		m_tacticOffenseId = Card.readInt(p_vo, "tacticOffenseId", m_tacticOffenseId);
		m_tacticDefenseId = Card.readInt(p_vo, "tacticDefenseId", m_tacticDefenseId);
	}

	/// <summary>
	/// A value set here stays until a later assignVo table holds a teamName key.
	/// </summary>
	public virtual string teamName
	{
		get { return m_teamName; }
		set { m_teamName = value; }
	}

	public virtual int logoId
	{
		get { return m_logoId; }
		set { m_logoId = value; }
	}

	public virtual int jerseyId
	{
		get { return m_jerseyId; }
		set { m_jerseyId = value; }
	}

	public virtual int primaryColorId
	{
		get { return m_primaryColorId; }
		set { m_primaryColorId = value; }
	}

	public virtual int secondaryColorId
	{
		get { return m_secondaryColorId; }
		set { m_secondaryColorId = value; }
	}

	public virtual int level
	{
		get { return m_level; }
		set { m_level = value; }
	}

	public virtual int rating
	{
		get { return m_rating; }
		set { m_rating = value; }
	}

	public virtual int win
	{
		get { return m_win; }
		set { m_win = value; }
	}

	public virtual int loss
	{
		get { return m_loss; }
		set { m_loss = value; }
	}

	public virtual int tacticOffenseId
	{
		get { return m_tacticOffenseId; }
		set { m_tacticOffenseId = value; }
	}

	public virtual int tacticDefenseId
	{
		get { return m_tacticDefenseId; }
		set { m_tacticDefenseId = value; }
	}
}
