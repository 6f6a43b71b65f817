/// <summary>
/// The ball drops straight down from where it is (through the net after a made shot). Once on the
/// floor it goes to the team taking it out, or stays there loose.
/// </summary>
[System.Serializable]
public class FallFromGoal : BallState
{
	[System.NonSerialized]
	private static BallState s_instance;

	public static BallState instance()
	{
		if (null == s_instance)
		{
			s_instance = new FallFromGoal();
		}
		return s_instance;
	}

	public virtual void enter(BallStateMachine p_stateMachine)
	{
		p_stateMachine.ball.verticalSpeed = 0;
	}

	public virtual void execute(BallStateMachine p_stateMachine, double p_alpha)
	{
		Ball ball = p_stateMachine.ball;
		ball.verticalSpeed += 0.04 * p_alpha;
		ball.height -= ball.verticalSpeed * p_alpha;
		if (ball.height > 0)
		{
			return;
		}
		ball.height = 0;
		Team inbound = ball.inboundTeam;
		ball.inboundTeam = null;
		Match match = ball.match;
		if (null != inbound && match.isInPlay())
		{
			match.inbound(inbound);
			return;
		}
		if (match.isSingleTraining())
		{
			match.returnDrillBall();
			return;
		}
		ball.rest(ball.position2D);
	}

	public virtual void exit(BallStateMachine p_stateMachine)
	{
	}
}
