using System;

/// <summary>
/// The team's level bar: the fill shows how far exp is through the user's level (the team
/// experience table of CardConstants); at the last level the bar is full and the max-level label
/// shows.
/// </summary>
[Serializable]
public class UserLevelBar : UIContainer
{
	protected UILabel m_level;
	protected UIImage m_bar;
	protected UIMeterFill m_fill;
	protected UserV2 m_user;
	protected Game m_game;
	protected UILabel m_levelMax;
	protected int m_exp;

	public UserLevelBar(UILabel p_level, UIImage p_bar, UIMeterFill p_fill, UserV2 p_user, Game p_game, UILabel p_levelMax) : base(true)
	{
		m_level = p_level;
		m_bar = p_bar;
		m_fill = p_fill;
		m_user = p_user;
		m_game = p_game;
		m_levelMax = p_levelMax;
	}

	public virtual int exp
	{
		get { return m_exp; }
		set
		{
			m_exp = value;
			int level = m_user.level;
			int start = CardConstants.instance().getUserTotalExpToLevel(level);
			int required = CardConstants.instance().getUserExpToLevel(level + 1);
			bool max = 999999 == required;
			m_levelMax.visible = max;
			m_fill.percent = max ? 1f : Math.Max(0f, Math.Min(1f, (float)(value - start) / required));
		}
	}
}
