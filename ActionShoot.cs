/// <summary>
/// A jump shot or dunk: the shooter rises, releases the ball at the top (its outcome already
/// rolled) and comes down.
/// </summary>
[System.Serializable]
public class ActionShoot : ActionState
{
	/// <summary>
	/// The ball leaves the hand at tick 6, just before the jump peaks at tick 7 of 14.
	/// </summary>
	[System.NonSerialized]
	private static double RELEASE_TICKS = 6;
	[System.NonSerialized]
	private static double END_TICKS = 14;

	private int m_points;
	private bool m_made;
	private bool m_dunk;
	private Player m_blocker;
	private double m_time;
	private bool m_released;

	public ActionShoot(int p_points, bool p_made, bool p_dunk, Player p_blocker)
	{
		m_points = p_points;
		m_made = p_made;
		m_dunk = p_dunk;
		m_blocker = p_blocker;
	}

	public virtual void enter(ActionStateMachine p_stateMachine)
	{
		Player player = p_stateMachine.player;
		Vector2D basket = new Vector2D();
		player.match.getBasket(player.team, basket);
		player.face(basket);
		player.animation.play(m_dunk ? PlayerAnimation.DUNK : PlayerAnimation.SHOOT, true);
		if (null != m_blocker)
		{
			m_blocker.animation.play(PlayerAnimation.BLOCK, false);
		}
	}

	public virtual void execute(ActionStateMachine p_stateMachine, double p_alpha)
	{
		Player player = p_stateMachine.player;
		// Pinning the target to the current position keeps the shooter from moving during the
		// jump.
		player.target.copy(player.position2D);
		m_time += p_alpha;
		double t = m_time / END_TICKS;
		if (t > 1)
		{
			t = 1;
		}
		// Jumps about three feet (four for a dunk), highest at the middle.
		player.height = (m_dunk ? 4.0 : 3.0) * 4.0 * t * (1 - t);
		// m_released makes the ball leave the hand only once; a blocker, if any, is handled by the
		// ball at this release.
		if (!m_released && m_time >= RELEASE_TICKS)
		{
			m_released = true;
			player.match.ball.shoot(player, m_points, m_made, m_dunk, m_blocker);
			player.animation.play(m_dunk ? PlayerAnimation.DUNK : PlayerAnimation.SHOOT, false);
		}
		if (m_time >= END_TICKS)
		{
			player.height = 0;
			p_stateMachine.changeState(null);
		}
	}

	public virtual void exit(ActionStateMachine p_stateMachine)
	{
		// Resetting height here also lands a shooter whose jump is cut short after the release.
		p_stateMachine.player.height = 0;
	}

	public virtual bool handleMessage(GameMessage p_msg, ActionStateMachine p_stateMachine)
	{
		return false;
	}

	/// <summary>
	/// Until release, changeState keeps this shot and drops any other non-null state; after it, the
	/// shooter can be moved into a new action.
	/// </summary>
	public virtual object isInteruptable
	{
		get { return m_released; }
	}
}
