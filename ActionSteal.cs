/// <summary>
/// A short lunge for the ball, shown when a player steals it or picks off a pass.
/// </summary>
[System.Serializable]
public class ActionSteal : ActionState
{
	[System.NonSerialized]
	private static double END_TICKS = 12;

	public bool intercept;
	private double m_time;

	public ActionSteal(bool p_intercept)
	{
		intercept = p_intercept;
	}

	public virtual void enter(ActionStateMachine p_stateMachine)
	{
		p_stateMachine.player.animation.play(PlayerAnimation.STEAL, true);
	}

	public virtual void execute(ActionStateMachine p_stateMachine, double p_alpha)
	{
		m_time += p_alpha;
		if (m_time >= END_TICKS)
		{
			p_stateMachine.changeState(null);
		}
	}

	public virtual void exit(ActionStateMachine p_stateMachine)
	{
	}

	public virtual bool handleMessage(GameMessage p_msg, ActionStateMachine p_stateMachine)
	{
		return false;
	}

	public virtual object isInteruptable
	{
		get { return true; }
	}
}
