/// <summary>
/// Runs one BallState at a time for the ball; the old state exits before the new one enters.
/// </summary>
[System.Serializable]
public class BallStateMachine
{
	private Ball m_ball;
	private BallState m_state;

	public BallStateMachine(Ball p_ball)
	{
		m_ball = p_ball;
	}

	public virtual Ball ball
	{
		get { return m_ball; }
	}

	public virtual BallState state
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

	public virtual void changeState(BallState p_state)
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
