/// <summary>
/// Nobody holds the ball: it flies or bounces until it lies still, and the first player in play to
/// get a hand on it (rebound reach grows with the rebound rating) takes it.
/// </summary>
[System.Serializable]
public class BallLoose : BallState
{
	[System.NonSerialized]
	private static BallState s_instance;

	public static BallState instance()
	{
		if (null == s_instance)
		{
			s_instance = new BallLoose();
		}
		return s_instance;
	}

	public virtual void enter(BallStateMachine p_stateMachine)
	{
	}

	public virtual void execute(BallStateMachine p_stateMachine, double p_alpha)
	{
		Ball ball = p_stateMachine.ball;
		Vector2D pos = ball.position2D;
		pos.set(pos.x + ball.velocity.x * p_alpha, pos.y + ball.velocity.y * p_alpha);
		// Stays inside the lines.
		pos.set(Clamp(pos.x, Match.COURT_HALF_LENGTH - 1), Clamp(pos.y, Match.COURT_HALF_WIDTH - 1));
		ball.verticalSpeed -= 0.05 * p_alpha;
		ball.height += ball.verticalSpeed * p_alpha;
		if (ball.height <= 0)
		{
			ball.height = 0;
			// Each bounce keeps half the speed up and loses some along the floor.
			ball.verticalSpeed = -ball.verticalSpeed * 0.5;
			if (ball.verticalSpeed < 0.1)
			{
				ball.verticalSpeed = 0;
			}
			ball.velocity.set(ball.velocity.x * 0.8, ball.velocity.y * 0.8);
		}
		if (ball.height > 8)
		{
			return;
		}
		Player taker = ball.match.findBallTaker();
		if (null == taker)
		{
			return;
		}
		Team from = ball.reboundFrom;
		if (null != from && !ball.match.isSingleTraining())
		{
			if (taker.team == from)
			{
				taker.statistics.offensiveRebounds++;
				taker.team.statistics.offensiveRebounds++;
			}
			else
			{
				taker.statistics.defensiveRebounds++;
				taker.team.statistics.defensiveRebounds++;
			}
		}
		ball.give(taker);
		ball.match.onBallWon(taker);
	}

	private static double Clamp(double p_value, double p_limit)
	{
		return p_value > p_limit ? p_limit : (p_value < -p_limit ? -p_limit : p_value);
	}

	public virtual void exit(BallStateMachine p_stateMachine)
	{
	}
}
