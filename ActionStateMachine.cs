/// <summary>
/// Runs the one action (pass, shot, drive, steal) a player is performing; null when the player is
/// doing none. Each action is its own object, made for that one use.
/// </summary>
[System.Serializable]
public class ActionStateMachine
{
	private Player m_player;
	private ActionState m_state;

	public ActionStateMachine(Player p_player)
	{
		m_player = p_player;
	}

	public virtual Player player
	{
		get { return m_player; }
	}

	public virtual ActionState state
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

	/// <summary>
	/// A state whose isInteruptable is false is kept; the new one is dropped and false returned.
	/// Null always ends the current action.
	/// </summary>
	public virtual bool changeState(ActionState p_state)
	{
		if (null != m_state && null != p_state && !Boo.Lang.Runtime.RuntimeServices.ToBool(m_state.isInteruptable))
		{
			return false;
		}
		ActionState old = m_state;
		m_state = p_state;
		if (null != old)
		{
			old.exit(this);
		}
		if (null != m_state)
		{
			m_state.enter(this);
		}
		return true;
	}
}
