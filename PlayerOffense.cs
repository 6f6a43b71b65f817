/// <summary>
/// A player of the attacking team: runs to the spot the team's play gives him (the ball handler
/// brings the ball up to his), or after a loose ball if he is the team's chaser. For the ball
/// handler, chooseNewAction is the team's computer choice.
/// </summary>
[System.Serializable]
public class PlayerOffense : PlayerState
{
	[System.NonSerialized]
	private static PlayerState s_instance;

	public static PlayerState instance()
	{
		if (null == s_instance)
		{
			s_instance = new PlayerOffense();
		}
		return s_instance;
	}

	public virtual void enter(PlayerStateMachine p_stateMachine)
	{
	}

	public virtual void execute(PlayerStateMachine p_stateMachine, double p_alpha)
	{
		Player player = p_stateMachine.player;
		Team team = player.team;
		if (team.chaser == player)
		{
			player.target.copy(player.match.ball.position2D);
			return;
		}
		team.getOffenseSlot(player, player.target);
	}

	public virtual void exit(PlayerStateMachine p_stateMachine)
	{
	}

	public virtual bool handleMessage(GameMessage p_msg, PlayerStateMachine p_stateMachine)
	{
		return false;
	}

	/// <summary>
	/// Weighs each option by its success rate times what it is worth: a shot its points, a drive the
	/// two points it aims at, a pass the best shot of the receiver; the team's aggressiveness (1 to
	/// 5) leans it toward shots and drives, and a little chance keeps it from being predictable.
	/// The choice is written to the team's activeChoice, not yet rolled.
	/// </summary>
	public virtual void chooseNewAction(PlayerStateMachine p_stateMachine)
	{
		Player handler = p_stateMachine.player;
		Team team = handler.team;
		Match match = handler.match;
		ProbabilityCalculator calc = ProbabilityCalculator.instance();
		double boldness = 0.7 + team.aggressiveness * 0.1;
		ActiveChoice choice = team.activeChoice;

		double dist = match.distanceToBasket(handler);
		string shot = handler.shotName(dist);
		double rate = calc.shotRate(handler, shot);
		double best = rate * (Button.SHOOT_THREE == shot ? 3 : 2) * boldness * randomFactor();
		setChoice(choice, shot, handler, rate);

		if (dist > 10)
		{
			double driveRate = calc.driveRate(handler, Button.DRIVE);
			double value = driveRate * calc.shotRate(handler, handler.shotName(0)) * 2 * boldness * randomFactor();
			if (value > best)
			{
				best = value;
				setChoice(choice, Button.DRIVE, handler, driveRate);
			}
		}
		for (int i = 0; i < team.courtPlayers.Count; i++)
		{
			Player mate = team.courtPlayers[i];
			if (mate == handler)
			{
				continue;
			}
			double passRate = calc.passRate(handler, mate, Button.PASS);
			string mateShot = mate.shotName(match.distanceToBasket(mate));
			double value = passRate * calc.shotRate(mate, mateShot) * (Button.SHOOT_THREE == mateShot ? 3 : 2) * 0.9 * randomFactor();
			if (value > best)
			{
				best = value;
				setChoice(choice, Button.PASS, mate, passRate);
			}
		}
		// A careful team holds on to the ball now and then, but never twice in a row.
		if (!team.held && best < 0.25 * (6 - team.aggressiveness) / 5.0 * randomFactor())
		{
			setChoice(choice, Button.HOLD, handler, 1.0);
		}
	}

	private static void setChoice(ActiveChoice p_choice, string p_name, Player p_player, double p_rate)
	{
		p_choice.name = p_name;
		p_choice.player = p_player;
		p_choice.successRate = p_rate;
		p_choice.success = false;
		p_choice.used = false;
		p_choice.isGesture = p_choice.isGestureAction();
	}

	private static double randomFactor()
	{
		return 0.85 + UnityEngine.Random.value * 0.3;
	}

	public virtual string rulesFileName()
	{
		return "PlayerOffense";
	}
}
