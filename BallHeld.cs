using System;

/// <summary>
/// The owner holds or dribbles the ball; it stays at the owner's hand.
/// </summary>
[System.Serializable]
public class BallHeld : BallState
{
	[System.NonSerialized]
	private static BallState s_instance;

	public static BallState instance()
	{
		if (null == s_instance)
		{
			s_instance = new BallHeld();
		}
		return s_instance;
	}

	public virtual void enter(BallStateMachine p_stateMachine)
	{
		Ball ball = p_stateMachine.ball;
		ball.velocity.set(0, 0);
		ball.verticalSpeed = 0;
		ball.reboundFrom = null;
		ball.inboundTeam = null;
	}

	public virtual void execute(BallStateMachine p_stateMachine, double p_alpha)
	{
		Ball ball = p_stateMachine.ball;
		Player owner = ball.owner;
		if (null == owner)
		{
			return;
		}
		// One and a half feet in front of the owner, bouncing between the floor and the hip.
		ball.position2D.set(owner.position2D.x + owner.heading.x * 1.5, owner.position2D.y + owner.heading.y * 1.5);
		ball.height = 1.5 + Math.Abs(Math.Sin(owner.animation.time * 0.4)) * 1.5;
	}

	public virtual void exit(BallStateMachine p_stateMachine)
	{
	}
}
