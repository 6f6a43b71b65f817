using System;

/// <summary>
/// A player as the match uses it, taken from a player card: the card id, position, rating, the
/// skill totals (own value plus gear) and the gear worn, which the 3D body shows.
/// </summary>
[Serializable]
public class PlayerVo
{
	private int m_userCardId;
	private string m_name;
	private int m_rating;
	private int m_teamPosition;
	private int m_expertPosition;
	private int m_shoot;
	private int m_dunk;
	private int m_defense;
	private int m_rebound;
	private int m_pass;
	private int m_awareness;
	private int m_speed;
	private GearCard m_headGear;
	private GearCard m_armGear;
	private GearCard m_feetGear;

	/// <summary>
	/// Takes the player of p_card; the player plays the card's own position.
	/// </summary>
	public PlayerVo(PlayerCard p_card)
	{
		m_userCardId = p_card.id;
		m_name = p_card.name;
		m_rating = p_card.rating;
		m_teamPosition = p_card.position;
		m_expertPosition = p_card.position;
		m_shoot = p_card.totalShoot;
		m_dunk = p_card.totalDunk;
		m_defense = p_card.totalDefense;
		m_rebound = p_card.totalRebound;
		m_pass = p_card.totalPass;
		m_awareness = p_card.totalAwareness;
		m_speed = p_card.totalSpeed;
		m_headGear = p_card.headCard;
		m_armGear = p_card.armsCard;
		m_feetGear = p_card.shoesCard;
	}

	public virtual int userCardId
	{
		get { return m_userCardId; }
	}

	public virtual string name
	{
		get { return m_name; }
	}

	public virtual int rating
	{
		get { return m_rating; }
	}

	/// <summary>
	/// The position the player plays in this team (1 PG to 5 C).
	/// </summary>
	public virtual int teamPosition
	{
		get { return m_teamPosition; }
		set { m_teamPosition = value; }
	}

	/// <summary>
	/// The position the player's card is made for (1 PG to 5 C).
	/// </summary>
	public virtual int expertPosition
	{
		get { return m_expertPosition; }
	}

	public virtual int shoot
	{
		get { return m_shoot; }
	}

	public virtual int dunk
	{
		get { return m_dunk; }
	}

	public virtual int defense
	{
		get { return m_defense; }
	}

	public virtual int rebound
	{
		get { return m_rebound; }
	}

	public virtual int pass
	{
		get { return m_pass; }
	}

	public virtual int awareness
	{
		get { return m_awareness; }
	}

	public virtual int speed
	{
		get { return m_speed; }
	}

	public virtual GearCard headGear
	{
		get { return m_headGear; }
	}

	public virtual GearCard armGear
	{
		get { return m_armGear; }
	}

	public virtual GearCard feetGear
	{
		get { return m_feetGear; }
	}
}
