using System;
using System.Collections;

/// <summary>
/// A gear card. subtype is the slot it is worn in (1 head, 2 arms, 3 shoes, as in GearType); the
/// skill values are what it adds to the player wearing it. modelId picks the 3D model of the gear.
/// </summary>
[Serializable]
public class GearCard : Card
{
	private int m_shoot;
	private int m_dunk;
	private int m_defense;
	private int m_rebound;
	private int m_pass;
	private int m_vision;
	private int m_speed;
	private int m_modelId;

	public GearCard()
	{
	}

	public override void assignVo(Hashtable p_vo)
	{
		base.assignVo(p_vo);
		m_shoot = readInt(p_vo, "shoot", m_shoot);
		m_dunk = readInt(p_vo, "dunk", m_dunk);
		m_defense = readInt(p_vo, "defense", m_defense);
		m_rebound = readInt(p_vo, "rebound", m_rebound);
		m_pass = readInt(p_vo, "pass", m_pass);
		m_vision = readInt(p_vo, "vision", m_vision);
		m_speed = readInt(p_vo, "speed", m_speed);
		m_modelId = readInt(p_vo, "modelId", m_modelId);
	}

	/// <summary>
	/// The bonus the gear gives to a skill, indexed as PlayerSkill (0 shoot to 6 speed); 0 for any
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
				return m_vision;
			case (int)PlayerSkill.Speed:
				return m_speed;
		}
		return 0;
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

	public virtual int vision
	{
		get { return m_vision; }
	}

	public virtual int speed
	{
		get { return m_speed; }
	}

	public virtual int modelId
	{
		get { return m_modelId; }
	}
}
