using System;

/// <summary>
/// A thing a 3D player body wears, in the body section of the same number: the skin (-1), the
/// jersey (-2), hair (1) and the head, arms and shoes gear (2 to 4). Gear comes from the player's
/// gear card; the other items, and shoes when no gear is worn, use the default model 0.
/// </summary>
[Serializable]
public class Bodyitem
{
	public const int SKIN = -1;
	public const int JERSEY = -2;
	public const int HAIR = 1;
	public const int SHOES = 4;

	private int m_section;
	private int m_modelId;

	public Bodyitem(int p_section)
	{
		m_section = p_section;
	}

	/// <summary>
	/// The gear card's slot (1 head, 2 arms, 3 shoes) is one below its section.
	/// </summary>
	public Bodyitem(GearCard p_gear)
	{
		m_section = p_gear.subtype + 1;
		m_modelId = p_gear.modelId;
	}

	public virtual int section
	{
		get { return m_section; }
	}

	public virtual int modelId
	{
		get { return m_modelId; }
	}
}
