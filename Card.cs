using System;
using System.Collections;

/// <summary>
/// A card of the user's collection or of a card list from the server. type is the card category
/// (1 management, 2 skill boost, 3 gear, 4 player, as in CardType), cardState where an owned card
/// sits (1 lineup, 2 deck, 3 storage, as in CardState).
/// </summary>
[Serializable]
public class Card
{
	private int m_id;
	private int m_baseId;
	private int m_type;
	private int m_subtype;
	private int m_tier;
	private int m_generation;
	private string m_name;
	private string m_icon;
	private int m_cardState;
	private long m_createDate;
	private int m_evolveCost;
	private int m_trainingCost;
	private int m_trainingExp;
	private int m_value;

	public Card()
	{
		m_name = string.Empty;
		m_icon = string.Empty;
	}

	/// <summary>
	/// Fills the card from the server's card hashtable (playerCardVo, gearCardVo, ...). Keys the
	/// hashtable does not hold leave their field as it was.
	/// </summary>
	public virtual void assignVo(Hashtable p_vo)
	{
		m_id = readInt(p_vo, "id", m_id);
		m_baseId = readInt(p_vo, "baseId", m_baseId);
		m_type = readInt(p_vo, "cardType", m_type);
		m_subtype = readInt(p_vo, "subtype", m_subtype);
		m_tier = readInt(p_vo, "tier", m_tier);
		m_generation = readInt(p_vo, "generation", m_generation);
		if (null != p_vo["name"])
			m_name = p_vo["name"].ToString();
		if (null != p_vo["icon"])
			m_icon = p_vo["icon"].ToString();
		m_cardState = readInt(p_vo, "cardState", m_cardState);
		if (null != p_vo["createDate"])
			m_createDate = Convert.ToInt64(p_vo["createDate"]);
		m_evolveCost = readInt(p_vo, "evolveCost", m_evolveCost);
		m_trainingCost = readInt(p_vo, "trainingCost", m_trainingCost);
		m_trainingExp = readInt(p_vo, "trainingExp", m_trainingExp);
		m_value = readInt(p_vo, "value", m_value);
	}

	/// <summary>
	/// The int under p_key, or p_default when the key is missing. Numbers may come as any number
	/// type or as text.
	/// </summary>
	public static int readInt(Hashtable p_vo, string p_key, int p_default)
	{
		if (null == p_vo[p_key])
			return p_default;
		return Convert.ToInt32(p_vo[p_key]);
	}

	public virtual int id
	{
		get { return m_id; }
	}

	public virtual int baseId
	{
		get { return m_baseId; }
	}

	public virtual int type
	{
		get { return m_type; }
	}

	public virtual int subtype
	{
		get { return m_subtype; }
	}

	public virtual int tier
	{
		get { return m_tier; }
	}

	public virtual int generation
	{
		get { return m_generation; }
	}

	public virtual string name
	{
		get { return m_name; }
	}

	public virtual string icon
	{
		get { return m_icon; }
	}

	public virtual int cardState
	{
		get { return m_cardState; }
		set { m_cardState = value; }
	}

	/// <summary>
	/// Creation time in milliseconds; the newest sort compares it.
	/// </summary>
	public virtual long createDate
	{
		get { return m_createDate; }
	}

	public virtual int evolveCost
	{
		get { return m_evolveCost; }
	}

	/// <summary>
	/// Coins paid per card fed when this card is trained.
	/// </summary>
	public virtual int trainingCost
	{
		get { return m_trainingCost; }
	}

	/// <summary>
	/// Experience this card gives when it is fed to another in training.
	/// </summary>
	public virtual int trainingExp
	{
		get { return m_trainingExp; }
	}

	/// <summary>
	/// The card's worth; equipping picks the gear of highest value.
	/// </summary>
	public virtual int value
	{
		get { return m_value; }
	}
}
