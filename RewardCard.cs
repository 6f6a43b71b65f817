using System;
using System.Collections;

/// <summary>
/// A card offered as a reward (league pass or match reward), read from the same card hashtable as
/// an owned card. cardType follows RosterTypes (4 player, 3 gear); potrait is the card's icon.
/// </summary>
[Serializable]
public class RewardCard
{
	private int m_cardType;
	private int m_subtype;
	private int m_tier;
	private int m_generation;
	private int m_rating;
	private string m_name;
	private string m_potrait;

	public RewardCard()
	{
		m_name = string.Empty;
		m_potrait = string.Empty;
	}

	public virtual void assignVo(Hashtable p_vo)
	{
		m_cardType = Card.readInt(p_vo, "cardType", m_cardType);
		m_subtype = Card.readInt(p_vo, "subtype", m_subtype);
		m_tier = Card.readInt(p_vo, "tier", m_tier);
		m_generation = Card.readInt(p_vo, "generation", m_generation);
		m_rating = Card.readInt(p_vo, "rating", m_rating);
		if (null != p_vo["name"])
			m_name = p_vo["name"].ToString();
		if (null != p_vo["icon"])
			m_potrait = p_vo["icon"].ToString();
	}

	public virtual int cardType
	{
		get { return m_cardType; }
	}

	public virtual int tier
	{
		get { return m_tier; }
	}

	public virtual int generation
	{
		get { return m_generation; }
	}

	public virtual int rating
	{
		get { return m_rating; }
	}

	public virtual string name
	{
		get { return m_name; }
	}

	public virtual string potrait
	{
		get { return m_potrait; }
	}

	/// <summary>
	/// The player's position (PG, SG, SF, PF, C); empty for a card that is not a player.
	/// </summary>
	public virtual string positionAbbreviation
	{
		get { return (int)RosterTypes.PLAYER == m_cardType ? ((PlayerPosition)m_subtype).ToString() : string.Empty; }
	}
}
