using System;
using System.Collections;

/// <summary>
/// A player card. The seven skills (shoot, dunk, defense, rebound, pass, awareness, speed) are the
/// card's own values at its level and training; the b* values are what the equipped gear adds, and
/// the total* values are both together. subtype is the player's position (1 PG to 5 C, as in
/// PlayerPosition).
/// </summary>
[Serializable]
public class PlayerCard : Card
{
	private int m_level;
	private int m_maxLevel;
	private int m_exp;
	private int m_rating;
	private int m_mvp;
	private int m_shoot;
	private int m_dunk;
	private int m_defense;
	private int m_rebound;
	private int m_pass;
	private int m_awareness;
	private int m_speed;
	private int m_bShoot;
	private int m_bDunk;
	private int m_bDefense;
	private int m_bRebound;
	private int m_bPass;
	private int m_bAwareness;
	private int m_bSpeed;
	private GearCard m_headCard;
	private GearCard m_armsCard;
	private GearCard m_shoesCard;

	public PlayerCard()
	{
	}

	/// <summary>
	/// Reads the card fields, the player's level, experience and skills, and the gear it wears
	/// (headCardVo, armsCardVo, shoesCardVo); the gear bonuses are then summed from that gear.
	/// </summary>
	public override void assignVo(Hashtable p_vo)
	{
		base.assignVo(p_vo);
		m_level = readInt(p_vo, "level", m_level);
		m_maxLevel = readInt(p_vo, "maxLevel", m_maxLevel);
		m_exp = readInt(p_vo, "exp", m_exp);
		m_rating = readInt(p_vo, "rating", m_rating);
		m_mvp = readInt(p_vo, "mvp", m_mvp);
		m_shoot = readInt(p_vo, "shoot", m_shoot);
		m_dunk = readInt(p_vo, "dunk", m_dunk);
		m_defense = readInt(p_vo, "defense", m_defense);
		m_rebound = readInt(p_vo, "rebound", m_rebound);
		m_pass = readInt(p_vo, "pass", m_pass);
		m_awareness = readInt(p_vo, "awareness", m_awareness);
		m_speed = readInt(p_vo, "speed", m_speed);
		m_headCard = createGear(p_vo["headCardVo"] as Hashtable);
		m_armsCard = createGear(p_vo["armsCardVo"] as Hashtable);
		m_shoesCard = createGear(p_vo["shoesCardVo"] as Hashtable);
		sumGear();
	}

	/// <summary>
	/// The card object for a piece of worn gear, or null for an empty slot.
	/// </summary>
	protected virtual GearCard createGear(Hashtable p_vo)
	{
		if (null == p_vo)
			return null;
		GearCard gear = new GearCard();
		gear.assignVo(p_vo);
		return gear;
	}

	/// <summary>
	/// Sets the b* bonuses to the sums of the head, arms and shoes gear skills.
	/// </summary>
	public virtual void sumGear()
	{
		m_bShoot = 0;
		m_bDunk = 0;
		m_bDefense = 0;
		m_bRebound = 0;
		m_bPass = 0;
		m_bAwareness = 0;
		m_bSpeed = 0;
		GearCard[] gears = new GearCard[] { m_headCard, m_armsCard, m_shoesCard };
		for (int i = 0; i < gears.Length; i++)
		{
			if (null == gears[i])
				continue;
			m_bShoot += gears[i].shoot;
			m_bDunk += gears[i].dunk;
			m_bDefense += gears[i].defense;
			m_bRebound += gears[i].rebound;
			m_bPass += gears[i].pass;
			m_bAwareness += gears[i].vision;
			m_bSpeed += gears[i].speed;
		}
	}

	/// <summary>
	/// The card's own value of a skill, indexed as PlayerSkill (0 shoot to 6 speed); 0 for any
	/// other index.
	/// </summary>
	public virtual int getSkill(int p_skill)
	{
		switch (p_skill)
		{
			case (int)PlayerSkill.Shoot:
				return m_shoot;
			case (int)PlayerSkill.Dunk:
				return m_dunk;
			case (int)PlayerSkill.Defense:
				return m_defense;
			case (int)PlayerSkill.Rebound:
				return m_rebound;
			case (int)PlayerSkill.Pass:
				return m_pass;
			case (int)PlayerSkill.Awareness:
				return m_awareness;
			case (int)PlayerSkill.Speed:
				return m_speed;
		}
		return 0;
	}

	public virtual int position
	{
		get { return subtype; }
	}

	/// <summary>
	/// The position as shown on the card: PG, SG, SF, PF or C.
	/// </summary>
	public virtual string positionAbbreviation
	{
		get { return ((PlayerPosition)subtype).ToString(); }
	}

	public virtual int level
	{
		get { return m_level; }
	}

	public virtual int maxLevel
	{
		get { return m_maxLevel; }
	}

	public virtual int exp
	{
		get { return m_exp; }
	}

	public virtual int rating
	{
		get { return m_rating; }
	}

	/// <summary>
	/// Times the player was the match MVP; the card shows a medal while it is above 0.
	/// </summary>
	public virtual int mvp
	{
		get { return m_mvp; }
		set { m_mvp = value; }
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

	public virtual int bShoot
	{
		get { return m_bShoot; }
		set { m_bShoot = value; }
	}

	public virtual int bDunk
	{
		get { return m_bDunk; }
		set { m_bDunk = value; }
	}

	public virtual int bDefense
	{
		get { return m_bDefense; }
		set { m_bDefense = value; }
	}

	public virtual int bRebound
	{
		get { return m_bRebound; }
		set { m_bRebound = value; }
	}

	public virtual int bPass
	{
		get { return m_bPass; }
		set { m_bPass = value; }
	}

	public virtual int bAwareness
	{
		get { return m_bAwareness; }
		set { m_bAwareness = value; }
	}

	public virtual int bSpeed
	{
		get { return m_bSpeed; }
		set { m_bSpeed = value; }
	}

	public virtual int totalShoot
	{
		get { return m_shoot + m_bShoot; }
	}

	public virtual int totalDunk
	{
		get { return m_dunk + m_bDunk; }
	}

	public virtual int totalDefense
	{
		get { return m_defense + m_bDefense; }
	}

	public virtual int totalRebound
	{
		get { return m_rebound + m_bRebound; }
	}

	public virtual int totalPass
	{
		get { return m_pass + m_bPass; }
	}

	public virtual int totalAwareness
	{
		get { return m_awareness + m_bAwareness; }
	}

	public virtual int totalSpeed
	{
		get { return m_speed + m_bSpeed; }
	}

	public virtual GearCard headCard
	{
		get { return m_headCard; }
		set { m_headCard = value; }
	}

	public virtual GearCard armsCard
	{
		get { return m_armsCard; }
		set { m_armsCard = value; }
	}

	public virtual GearCard shoesCard
	{
		get { return m_shoesCard; }
		set { m_shoesCard = value; }
	}
}
