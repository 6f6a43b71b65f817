/// <summary>
/// The start of a period: both teams line up, and once no window is over the match and the
/// countdown is done, the ball is tipped off, the clock starts and the period is played.
/// </summary>
[System.Serializable]
public class StartMatch : MatchState
{
	[System.NonSerialized]
	private static MatchState s_instance;

	private double m_countdown;

	public static MatchState instance()
	{
		if (null == s_instance)
		{
			s_instance = new StartMatch();
		}
		return s_instance;
	}

	public override void enter(MatchStateMachine p_stateMachine)
	{
		Match match = p_stateMachine.model;
		match.gameClock.stop();
		match.setupTipOff();
		m_countdown = Match.TIP_OFF_TICKS;
	}

	public override void execute(MatchStateMachine p_stateMachine, double p_alpha)
	{
		Match match = p_stateMachine.model;
		if (match.screenShown)
		{
			return;
		}
		m_countdown -= p_alpha;
		if (m_countdown > 0)
		{
			return;
		}
		SoundManager.getInstance().play("whistle8", 0, 0);
		p_stateMachine.changeState(1 == match.period ? FirstPeriod.instance() : SecondPeriod.instance());
		match.tipOff();
		match.gameClock.start();
	}
}
