using System;
using System.Collections;

/// <summary>
/// A skill boost card. subtype is the boosted skill as in SkillBoostType (1 shoot to 7 speed).
/// </summary>
[Serializable]
public class SkillBoostCard : Card
{
	public SkillBoostCard()
	{
	}

	/// <summary>
	/// The boosted skill as a PlayerSkill index, one below the SkillBoostType subtype.
	/// </summary>
	public virtual int skillTarget
	{
		get { return subtype - 1; }
	}
}
