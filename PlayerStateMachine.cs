/// <summary>
/// Runs one PlayerState at a time for a player; the old state exits before the new one enters.
/// </summary>
[System.Serializable]
public class PlayerStateMachine
{
	private Player m_player;
	private PlayerState m_state;

	public PlayerStateMachine(Player p_player)
	{
		m_player = p_player;
	}

	public virtual Player player
	{
		get { return m_player; }
	}

	public virtual PlayerState state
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

	public virtual void changeState(PlayerState p_state)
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

	/// <summary>
	/// Asks the current state to pick the player's next action.
	/// </summary>
	public virtual void chooseNewAction()
	{
		if (null != m_state)
		{
			m_state.chooseNewAction(this);
		}
	}
}
