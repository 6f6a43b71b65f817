using System;

/// <summary>
/// A skill boost card the user owns.
/// </summary>
[Serializable]
public class UserSkillBoostCard : SkillBoostCard
{
	public UserSkillBoostCard()
	{
	}
}
