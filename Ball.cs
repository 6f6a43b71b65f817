using System;

/// <summary>
/// The ball: who holds it (owner), where it is on the court and how high, and what it is doing
/// (its controller runs BallHeld, BallPass, BallShot, FallFromGoal or BallLoose).
/// </summary>
[System.Serializable]
public class Ball : GameEntity
{
	/// <summary>Feet a rim is above the floor.</summary>
	[System.NonSerialized]
	public static double RIM_HEIGHT = 10.0;

	private Match m_match;
	private BallStateMachine m_controller;
	private Player m_owner;
	private double m_height;

	// the flight or bounce in progress (ft per tick)
	public Vector2D velocity;
	public double verticalSpeed;
	public Vector2D flightStart;
	public Vector2D flightEnd;
	public double flightTicks;
	public double flightTime;
	public double flightStartHeight;
	public double flightPeakHeight;
	public double flightEndHeight;

	// the pass in flight
	public Player passer;
	public Player receiver;
	public bool passSucceeds;
	public bool isAlleyoop;
	public double openBonus;

	// the shot in flight
	public Player shooter;
	public int shotPoints;
	public bool shotMade;
	public bool shotIsDunk;
	public Player blocker;

	/// <summary>Team whose miss is being rebounded; null when the loose ball came from no shot.</summary>
	public Team reboundFrom;
	/// <summary>Team that takes the ball out once it has fallen through the net.</summary>
	public Team inboundTeam;

	public Ball(Match p_match)
	{
		m_match = p_match;
		velocity = new Vector2D();
		flightStart = new Vector2D();
		flightEnd = new Vector2D();
		m_controller = new BallStateMachine(this);
	}

	public virtual Match match
	{
		get { return m_match; }
	}

	public virtual BallStateMachine controller
	{
		get { return m_controller; }
	}

	/// <summary>
	/// The last player to hold the ball; after a made shot it stays the shooter while the ball falls
	/// through the net.
	/// </summary>
	public virtual Player owner
	{
		get { return m_owner; }
		set { m_owner = value; }
	}

	/// <summary>
	/// Feet above the floor.
	/// </summary>
	public virtual double height
	{
		get { return m_height; }
		set { m_height = value; }
	}

	public virtual void update(double p_alpha)
	{
		m_controller.update(p_alpha);
	}

	/// <summary>
	/// True only while p_player holds the ball in play.
	/// </summary>
	public virtual bool isOwnedBy(Player p_player)
	{
		return null != p_player && m_owner == p_player && m_controller.state == BallHeld.instance();
	}

	public virtual bool isFalling()
	{
		return m_controller.state == FallFromGoal.instance();
	}

	public virtual bool isLoose()
	{
		return m_controller.state == BallLoose.instance();
	}

	public virtual bool isFieldGoalAttemptActive()
	{
		return m_controller.state == BallShot.instance();
	}

	/// <summary>
	/// A pass in the air finishes before a period ends.
	/// </summary>
	public virtual bool shouldDelayEndOfPeriod()
	{
		return m_controller.state == BallPass.instance();
	}

	public virtual void give(Player p_player)
	{
		m_owner = p_player;
		m_controller.changeState(BallHeld.instance());
	}

	public virtual void pass(Player p_from, Player p_to, bool p_success, bool p_alleyoop, double p_openBonus)
	{
		passer = p_from;
		receiver = p_to;
		passSucceeds = p_success;
		isAlleyoop = p_alleyoop;
		openBonus = p_openBonus;
		m_owner = null;
		startFlight(p_from.position2D, p_to.position2D, 4.0, p_alleyoop ? 12.0 : 7.0, p_alleyoop ? RIM_HEIGHT : 4.0, 3.0);
		m_controller.changeState(BallPass.instance());
	}

	/// <summary>
	/// The outcome was rolled when the shot was chosen; a blocker stops it at the release.
	/// </summary>
	public virtual void shoot(Player p_shooter, int p_points, bool p_made, bool p_dunk, Player p_blocker)
	{
		shooter = p_shooter;
		shotPoints = p_points;
		shotMade = p_made;
		shotIsDunk = p_dunk;
		blocker = p_blocker;
		m_owner = null;
		Vector2D basket = new Vector2D();
		m_match.getBasket(p_shooter.team, basket);
		startFlight(p_shooter.position2D, basket, p_dunk ? RIM_HEIGHT : 7.0, p_dunk ? RIM_HEIGHT + 1 : 15.0, RIM_HEIGHT, 3.0);
		m_controller.changeState(BallShot.instance());
	}

	/// <summary>
	/// Sends the ball bouncing away at p_speed feet per tick in a random direction.
	/// </summary>
	public virtual void bounce(double p_speed, double p_upSpeed)
	{
		m_owner = null;
		double angle = UnityEngine.Random.value * Math.PI * 2.0;
		velocity.set(Math.Cos(angle) * p_speed, Math.Sin(angle) * p_speed);
		verticalSpeed = p_upSpeed;
		m_controller.changeState(BallLoose.instance());
	}

	/// <summary>
	/// Stops the ball where it is and leaves it on the floor, with nobody holding it.
	/// </summary>
	public virtual void rest(Vector2D p_position)
	{
		m_owner = null;
		m_position.copy(p_position);
		m_height = 0;
		velocity.set(0, 0);
		verticalSpeed = 0;
		reboundFrom = null;
		inboundTeam = null;
		m_controller.changeState(BallLoose.instance());
	}

	/// <summary>
	/// Straight line on the floor plane with a parabola in height; the time grows with the distance
	/// (p_feetPerTick).
	/// </summary>
	private void startFlight(Vector2D p_from, Vector2D p_to, double p_startHeight, double p_peakHeight, double p_endHeight, double p_feetPerTick)
	{
		flightStart.copy(p_from);
		flightEnd.copy(p_to);
		flightStartHeight = p_startHeight;
		flightPeakHeight = p_peakHeight;
		flightEndHeight = p_endHeight;
		flightTime = 0;
		flightTicks = Math.Max(6.0, p_from.distanceTo(p_to) / p_feetPerTick);
		m_position.copy(p_from);
		m_height = p_startHeight;
	}

	/// <summary>
	/// Moves along the flight set up by pass or shoot; true once it has arrived.
	/// </summary>
	public virtual bool updateFlight(double p_alpha)
	{
		flightTime += p_alpha;
		double t = flightTime / flightTicks;
		if (t > 1)
		{
			t = 1;
		}
		m_position.set(flightStart.x + (flightEnd.x - flightStart.x) * t, flightStart.y + (flightEnd.y - flightStart.y) * t);
		// A parabola through the start, the peak at the middle and the end height.
		double line = flightStartHeight + (flightEndHeight - flightStartHeight) * t;
		double arc = (flightPeakHeight - (flightStartHeight + flightEndHeight) * 0.5) * 4.0 * t * (1 - t);
		m_height = line + arc;
		return t >= 1;
	}
}
