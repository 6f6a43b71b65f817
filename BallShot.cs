/// <summary>
/// A field goal try in the air. A blocked shot drops loose at once; otherwise on arrival a made
/// shot scores and falls through the net and a miss bounces off the rim.
/// </summary>
[System.Serializable]
public class BallShot : BallState
{
	[System.NonSerialized]
	private static BallState s_instance;

	public static BallState instance()
	{
		if (null == s_instance)
		{
			s_instance = new BallShot();
		}
		return s_instance;
	}

	public virtual void enter(BallStateMachine p_stateMachine)
	{
		Ball ball = p_stateMachine.ball;
		if (null == ball.blocker)
		{
			return;
		}
		Match match = ball.match;
		Player shooter = ball.shooter;
		match.recordShot(shooter, ball.shotPoints, false, ball.shotIsDunk);
		ball.blocker.statistics.blocks++;
		ball.blocker.team.statistics.blocks++;
		match.spawnActionFeedback(ball.blocker, "BLOCKED", ball.blocker.team.isHuman, false);
		ball.reboundFrom = shooter.team;
		ball.blocker = null;
		ball.bounce(0.7, 0.5);
	}

	public virtual void execute(BallStateMachine p_stateMachine, double p_alpha)
	{
		Ball ball = p_stateMachine.ball;
		if (!ball.updateFlight(p_alpha))
		{
			return;
		}
		Match match = ball.match;
		Player shooter = ball.shooter;
		match.recordShot(shooter, ball.shotPoints, ball.shotMade, ball.shotIsDunk);
		if (ball.shotMade)
		{
			ball.owner = shooter;
			ball.inboundTeam = shooter.team.opponent;
			p_stateMachine.changeState(FallFromGoal.instance());
			return;
		}
		match.spawnActionFeedback(shooter, "MISS", !shooter.team.isHuman, false);
		ball.reboundFrom = shooter.team;
		ball.bounce(0.5, 0.6);
	}

	public virtual void exit(BallStateMachine p_stateMachine)
	{
	}
}
