/// <summary>
/// A pass in the air. On arrival a good pass is caught; a bad one is picked off by the defender
/// nearest the receiver (an alley-oop that fails drops loose at the rim instead).
/// </summary>
[System.Serializable]
public class BallPass : BallState
{
	[System.NonSerialized]
	private static BallState s_instance;

	public static BallState instance()
	{
		if (null == s_instance)
		{
			s_instance = new BallPass();
		}
		return s_instance;
	}

	public virtual void enter(BallStateMachine p_stateMachine)
	{
	}

	public virtual void execute(BallStateMachine p_stateMachine, double p_alpha)
	{
		Ball ball = p_stateMachine.ball;
		// The receiver keeps moving, so the flight aims where he is now.
		ball.flightEnd.copy(ball.receiver.position2D);
		if (!ball.updateFlight(p_alpha))
		{
			return;
		}
		Match match = ball.match;
		Player receiver = ball.receiver;
		if (ball.passSucceeds)
		{
			receiver.team.lastPasser = ball.passer;
			if (ball.isAlleyoop)
			{
				// Caught in the air and put down at once.
				ball.owner = receiver;
				receiver.startShot(2, true, true, null);
				return;
			}
			receiver.openBonus = ball.openBonus;
			ball.give(receiver);
			match.onBallWon(receiver);
			return;
		}
		if (ball.isAlleyoop)
		{
			ball.reboundFrom = receiver.team;
			ball.bounce(0.6, 0.8);
			return;
		}
		Player interceptor = receiver.team.opponent.nearestTo(receiver.position2D);
		interceptor.startSteal(true);
		interceptor.statistics.steals++;
		interceptor.team.statistics.steals++;
		match.spawnActionFeedback(interceptor, "INTERCEPTED", interceptor.team.isHuman, false);
		ball.give(interceptor);
		match.onBallWon(interceptor);
	}

	public virtual void exit(BallStateMachine p_stateMachine)
	{
	}
}
