/// <summary>
/// The passer winds up, lets the ball go to the receiver at the release tick, and follows through.
/// </summary>
[System.Serializable]
public class ActionPass : ActionState
{
	/// <summary>
	/// Both times are counted in summed p_alpha: with an alpha of 1 per update, the ball leaves on
	/// the 4th update and the action ends on the 10th.
	/// </summary>
	[System.NonSerialized]
	private static double RELEASE_TICKS = 4;
	[System.NonSerialized]
	private static double END_TICKS = 10;

	private Player m_receiver;
	private bool m_success;
	private bool m_alleyoop;
	private double m_openBonus;
	private double m_time;
	/// <summary>
	/// Set once the ball is thrown, so ball.pass runs only once per action; it also makes the pass
	/// interruptible from then on.
	/// </summary>
	private bool m_released;

	public ActionPass(Player p_receiver, bool p_success, bool p_alleyoop, double p_openBonus)
	{
		m_receiver = p_receiver;
		m_success = p_success;
		m_alleyoop = p_alleyoop;
		m_openBonus = p_openBonus;
	}

	public virtual void enter(ActionStateMachine p_stateMachine)
	{
		Player player = p_stateMachine.player;
		player.face(m_receiver.position2D);
		player.animation.play(PlayerAnimation.PASS, true);
	}

	public virtual void execute(ActionStateMachine p_stateMachine, double p_alpha)
	{
		Player player = p_stateMachine.player;
		player.target.copy(player.position2D);
		m_time += p_alpha;
		if (!m_released && m_time >= RELEASE_TICKS)
		{
			m_released = true;
			player.match.ball.pass(player, m_receiver, m_success, m_alleyoop, m_openBonus);
			player.animation.play(PlayerAnimation.PASS, false);
		}
		if (m_time >= END_TICKS)
		{
			// Null is never refused by changeState, so the pass ends here even though it is past
			// release.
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

	/// <summary>
	/// Not until the ball has left the hand.
	/// </summary>
	public virtual object isInteruptable
	{
		// Until release, changeState to another action returns false and the pass keeps running.
		get { return m_released; }
	}
}
