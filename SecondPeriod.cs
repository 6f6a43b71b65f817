using UnityEngine;

/// <summary>
/// The second half, and any overtime after it. When the clock runs out (and no shot or pass is in
/// the air) the period ends: a tie leads to a break before overtime, anything else ends the match.
/// </summary>
[System.Serializable]
public class SecondPeriod : MatchState
{
	[System.NonSerialized]
	private static MatchState s_instance;

	public static MatchState instance()
	{
		if (null == s_instance)
		{
			s_instance = new SecondPeriod();
		}
		return s_instance;
	}

	public override void execute(MatchStateMachine p_stateMachine, double p_alpha)
	{
		Match match = p_stateMachine.model;
		if (null == match)
		{
			return;
		}
		Ball ball = match.ball;
		if (match.gameClock.isExpired() && !ball.isFieldGoalAttemptActive() && !ball.shouldDelayEndOfPeriod())
		{
			EndOfPeriod end = (EndOfPeriod)EndOfPeriod.instance();
			end.setNextMatchState(match.isTied() ? Halftime.instance() : GameOver.instance());
			p_stateMachine.changeState(end);
		}
	}

	public override void exit(MatchStateMachine p_stateMachine)
	{
		p_stateMachine.model.timeBar.fill();
		SoundManager.getInstance().play("whistle8", 0, 0);
	}
}
