/// <summary>
/// Runs one TeamState at a time for a team; the old state exits before the new one enters.
/// </summary>
[System.Serializable]
public class TeamStateMachine
{
	private Team m_team;
	private TeamState m_state;

	public TeamStateMachine(Team p_team)
	{
		m_team = p_team;
	}

	public virtual Team team
	{
		get { return m_team; }
	}

	public virtual TeamState state
	{
		get { return m_state; }
	}

	public virtual void update(double p_alpha)
	{
		if (null != m_state)
		{
			m_state.execute(this, p_alpha);
		}
	}

	public virtual void changeState(TeamState p_state)
	{
		if (null != m_state)
		{
			m_state.exit(this);
		}
		m_state = p_state;
		if (null != m_state)
		{
			m_state.enter(this);
		}
	}
}
