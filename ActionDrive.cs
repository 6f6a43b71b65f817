/// <summary>
/// The ball handler attacks the rim. If he beat his man (the rolled success) he finishes with a
/// layup or dunk, its make rolled on arrival; if not, his man strips the ball on the way.
/// </summary>
[System.Serializable]
public class ActionDrive : ActionState
{
	[System.NonSerialized]
	private static double STRIP_TICKS = 12;

	private bool m_success;
	private double m_bonus;
	private double m_time;

	/// <summary>
	/// p_bonus is added to the finishing roll.
	/// </summary>
	public ActionDrive(bool p_success, double p_bonus)
	{
		m_success = p_success;
		m_bonus = p_bonus;
	}

	public virtual void enter(ActionStateMachine p_stateMachine)
	{
		p_stateMachine.player.animation.play(PlayerAnimation.DRIBBLE_RUN, true);
	}

	public virtual void execute(ActionStateMachine p_stateMachine, double p_alpha)
	{
		Player player = p_stateMachine.player;
		Match match = player.match;
		m_time += p_alpha;
		if (!player.hasBall())
		{
			p_stateMachine.changeState(null);
			return;
		}
		match.getBasket(player.team, player.target);
		if (!m_success && m_time >= STRIP_TICKS)
		{
			p_stateMachine.changeState(null);
			match.stripBall(player);
			return;
		}
		if (match.distanceToBasket(player) > 5)
		{
			return;
		}
		p_stateMachine.changeState(null);
		string shot = player.shotName(0);
		double rate = ProbabilityCalculator.instance().shotRate(player, shot) + m_bonus;
		bool made = ProbabilityCalculator.instance().successRoll("finish (" + shot + ")", rate, 2);
		player.startShot(2, made, Button.DUNK == shot, null);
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
