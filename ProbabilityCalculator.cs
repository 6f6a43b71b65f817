using System;

/// <summary>
/// The chance of each action, from the ratings of the player acting and of the opponent who stands
/// in his way, the distance, and the match difficulty (which helps or hurts the human team); and
/// the roll that decides it. Boosts are added on the tags, not here.
/// </summary>
[System.Serializable]
public class ProbabilityCalculator
{
	/// <summary>Rolls are logged when their level is at most this; 0 logs none.</summary>
	[System.NonSerialized]
	public static int s_logLevel = 0;

	[System.NonSerialized]
	private static ProbabilityCalculator s_instance;

	public static ProbabilityCalculator instance()
	{
		if (null == s_instance)
		{
			s_instance = new ProbabilityCalculator();
		}
		return s_instance;
	}

	/// <summary>
	/// True with probability p_rate (a fraction); p_name and p_logLevel only serve the log.
	/// </summary>
	public virtual bool successRoll(string p_name, double p_rate, int p_logLevel)
	{
		double roll = UnityEngine.Random.value;
		bool success = roll < p_rate;
		if (p_logLevel <= s_logLevel)
		{
			UnityEngine.Debug.Log("roll " + p_name + ": " + roll.ToString("F2") + " < " + p_rate.ToString("F2") + " = " + success);
		}
		return success;
	}

	/// <summary>
	/// A shot of the given kind from where the shooter stands: closer is easier, the nearest
	/// defender's defense counts in full within 8 feet and half beyond.
	/// </summary>
	public virtual double shotRate(Player p_shooter, string p_shot)
	{
		double dist = p_shooter.match.distanceToBasket(p_shooter);
		double defense = nearbyDefense(p_shooter);
		double rate;
		switch (p_shot)
		{
			case Button.DUNK:
				rate = 0.72 + (p_shooter.dunk - defense) / 250.0;
				break;
			case Button.LAYUP:
				rate = 0.6 + ((p_shooter.shoot + p_shooter.speed) / 2.0 - defense) / 250.0;
				break;
			case Button.SHOOT_THREE:
			case Button.HAIL_MARY:
				rate = 0.34 - Math.Max(0, dist - 26) * 0.02 + (p_shooter.shoot - defense) / 250.0;
				break;
			default:
				rate = 0.52 - dist * 0.006 + (p_shooter.shoot - defense) / 250.0;
				break;
		}
		return adjust(rate + p_shooter.openBonus, p_shooter.team);
	}

	/// <summary>
	/// Beating the man: speed against speed for a drive, rebound (strength) for a post move; a fake
	/// leans on the shooting threat and a fast break on the open floor.
	/// </summary>
	public virtual double driveRate(Player p_handler, string p_move)
	{
		Player man = p_handler.team.getMan(p_handler);
		double rate = 0.45 + (p_handler.awareness - 50) / 400.0;
		switch (p_move)
		{
			case Button.POST:
				rate += (p_handler.rebound - (null == man ? 0 : man.rebound)) / 200.0;
				break;
			case Button.FAKE_SHOT:
				rate += 0.05 + (p_handler.shoot - (null == man ? 0 : man.defense)) / 200.0;
				break;
			case Button.FAST_BREAK:
				rate += 0.2 + (p_handler.speed - (null == man ? 0 : man.speed)) / 200.0;
				break;
			default:
				rate += (p_handler.speed - (null == man ? 0 : man.speed)) / 200.0;
				break;
		}
		return adjust(rate, p_handler.team);
	}

	/// <summary>
	/// Getting the ball to p_receiver past his defender; longer passes are harder, an alley-oop
	/// also needs the receiver's dunk.
	/// </summary>
	public virtual double passRate(Player p_passer, Player p_receiver, string p_kind)
	{
		Player defender = p_receiver.team.getMan(p_receiver);
		double defense = null == defender ? 0 : defender.defense;
		double rate = 0.82 + (p_passer.pass - defense) / 250.0 - p_passer.position2D.distanceTo(p_receiver.position2D) * 0.004;
		switch (p_kind)
		{
			case Button.ALLEYOOP:
				rate = rate * 0.55 + (p_receiver.dunk - 50) / 200.0;
				break;
			case Button.KICKOUT:
			case Button.GIVE_AND_GO:
			case Button.PICK:
				rate -= 0.05;
				break;
		}
		return adjust(rate, p_passer.team);
	}

	public virtual double stealRate(Player p_defender, Player p_handler)
	{
		return adjust(0.18 + (p_defender.defense - p_handler.awareness) / 200.0 + (p_defender.speed - 50) / 400.0, p_defender.team);
	}

	public virtual double blockRate(Player p_defender, Player p_shooter)
	{
		return adjust(0.15 + ((p_defender.defense + p_defender.rebound) / 2.0 - p_shooter.shoot) / 200.0, p_defender.team);
	}

	public virtual double defendRate(Player p_defender, Player p_man)
	{
		return adjust(0.55 + (p_defender.defense - p_man.shoot) / 200.0, p_defender.team);
	}

	/// <summary>
	/// Leaving one's man to help (double team, cheating into a passing lane).
	/// </summary>
	public virtual double helpRate(Player p_defender)
	{
		return adjust(0.5 + (p_defender.awareness - 50) / 200.0, p_defender.team);
	}

	private double nearbyDefense(Player p_shooter)
	{
		Player defender = p_shooter.team.opponent.nearestTo(p_shooter.position2D);
		if (null == defender)
		{
			return 0;
		}
		return defender.position2D.distanceTo(p_shooter.position2D) > 8 ? defender.defense * 0.5 : defender.defense;
	}

	/// <summary>
	/// Easy adds 8 points to the human team's chances and takes 8 from the computer's; hard the
	/// other way round. Kept between 2 and 98 percent.
	/// </summary>
	public virtual double adjust(double p_rate, Team p_team)
	{
		double shift = 0;
		switch (p_team.match.difficult)
		{
			case MatchDifficult.Easy:
				shift = 0.08;
				break;
			case MatchDifficult.Hard:
				shift = -0.08;
				break;
		}
		double rate = p_rate + (p_team.isHuman ? shift : -shift);
		return rate < 0.02 ? 0.02 : (rate > 0.98 ? 0.98 : rate);
	}
}
