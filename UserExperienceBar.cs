using System;

/// <summary>
/// The experience bar of a card: the fill shows the experience held against the target, the
/// second fill the experience a training would reach, and the max-level label shows once the
/// target is reached.
/// </summary>
[Serializable]
public class UserExperienceBar
{
	protected UIMeterFill m_expectBar;
	protected UIImage m_bar;
	protected UIMeterFill m_currentBar;
	protected Game m_game;
	protected UILabel m_maxLevel;
	protected int m_exp;
	protected int m_target;
	protected int m_expectExp;

	public UserExperienceBar(UIMeterFill p_expectBar, UIImage p_bar, UIMeterFill p_currentBar, Game p_game, UILabel p_maxLevel)
	{
		m_expectBar = p_expectBar;
		m_bar = p_bar;
		m_currentBar = p_currentBar;
		m_game = p_game;
		m_maxLevel = p_maxLevel;
	}

	public virtual void setExp(int p_exp, int p_target)
	{
		m_exp = p_exp;
		m_target = p_target;
		m_currentBar.percent = fraction(p_exp);
		m_maxLevel.visible = p_exp >= p_target;
		expectExp = m_expectExp;
	}

	public virtual int expectExp
	{
		get { return m_expectExp; }
		set
		{
			m_expectExp = value;
			m_expectBar.percent = fraction(value);
			m_expectBar.visible = value > m_exp;
		}
	}

	private float fraction(int p_exp)
	{
		return (0 < m_target) ? Math.Min(1f, (float)p_exp / m_target) : 1f;
	}
}
