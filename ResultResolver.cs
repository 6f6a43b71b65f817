/// <summary>
/// Carries out a decision. With the human team attacking, its pressed (and already rolled) choice
/// is played, or the computer's pick for it when time ran out. With the human team defending, the
/// computer's attack is picked and the human's defensive choice shifts its chance (a successful
/// steal takes the ball at once, a block stops a shot) before it is rolled.
/// </summary>
[System.Serializable]
public class ResultResolver
{
	[System.NonSerialized]
	private static ResultResolver s_instance;

	public static ResultResolver instance()
	{
		if (null == s_instance)
		{
			s_instance = new ResultResolver();
		}
		return s_instance;
	}

	/// <summary>
	/// The human team's activeChoice was just set by a tag or a swipe.
	/// </summary>
	public virtual void resolveButtonAction(Match p_match)
	{
		ActiveChoice choice = p_match.humanTeam.activeChoice;
		if (choice.used || !p_match.decisionOpen)
		{
			return;
		}
		choice.used = true;
		resolve(p_match, choice);
	}

	/// <summary>
	/// The decision ran out (or auto play skipped it) without a choice from the user.
	/// </summary>
	public virtual void resolveTimeout(Match p_match)
	{
		if (!p_match.decisionOpen)
		{
			return;
		}
		resolve(p_match, null);
	}

	private void resolve(Match p_match, ActiveChoice p_human)
	{
		Team offense = p_match.decisionOffense;
		p_match.closeDecision();
		Player handler = p_match.ball.owner;
		if (!p_match.isInPlay() || null == handler || handler.team != offense || !handler.hasBall())
		{
			return;
		}
		if (null != p_human && p_human.isGesture)
		{
			p_match.useSkill(p_human.name);
		}
		ProbabilityCalculator calc = ProbabilityCalculator.instance();
		if (offense.isHuman)
		{
			if (null == p_human)
			{
				handler.chooseNewAction();
				p_human = offense.activeChoice;
				p_human.success = calc.successRoll("auto " + p_human.name, p_human.successRate, 2);
				p_human.used = true;
			}
			perform(p_match, handler, p_human, null);
			return;
		}
		handler.chooseNewAction();
		ActiveChoice attack = offense.activeChoice;
		double rate = attack.successRate;
		Player blocker = null;
		if (null != p_human)
		{
			Player actor = Button.PASS == attack.name ? attack.player : handler;
			switch (p_human.name)
			{
				case Button.STEAL:
					if (p_human.success)
					{
						p_match.stealFrom(p_human.player, handler);
						return;
					}
					// A failed gamble leaves the attacker freer.
					rate += 0.1;
					break;
				case Button.BLOCK:
					if (p_human.success && isShot(attack.name))
					{
						blocker = p_human.player;
					}
					break;
				case Button.DEFEND:
					if (p_human.success && p_human.player.team.getMan(p_human.player) == actor)
					{
						rate -= 0.2;
					}
					break;
				case Button.DOUBLE_UP:
					if (p_human.success)
					{
						rate += Button.PASS == attack.name ? 0.05 : -0.25;
					}
					break;
				case Button.CHEAT:
					if (p_human.success && Button.PASS == attack.name && p_human.player.team.getMan(p_human.player) == attack.player)
					{
						rate = 0;
					}
					break;
			}
		}
		attack.success = null == blocker && calc.successRoll("computer " + attack.name, rate, 2);
		attack.used = true;
		p_match.spawnActionFeedback(Button.PASS == attack.name ? handler : attack.player, attack.name, false, false);
		perform(p_match, handler, attack, blocker);
	}

	private static bool isShot(string p_name)
	{
		return Button.SHOOT == p_name || Button.SHOOT_THREE == p_name || Button.LAYUP == p_name || Button.DUNK == p_name || Button.FADEAWAY == p_name || Button.HOOKSHOT == p_name || Button.HAIL_MARY == p_name;
	}

	private void perform(Match p_match, Player p_handler, ActiveChoice p_choice, Player p_blocker)
	{
		switch (p_choice.name)
		{
			case Button.PASS:
			case Button.ONE_HANDED_PASS:
				p_handler.startPass(p_choice.player, p_choice.success, false, 0);
				break;
			case Button.KICKOUT:
			case Button.GIVE_AND_GO:
			case Button.PICK:
				// The play leaves the receiver open for his shot.
				p_handler.startPass(p_choice.player, p_choice.success, false, 0.15);
				break;
			case Button.ALLEYOOP:
				p_handler.startPass(p_choice.player, p_choice.success, true, 0);
				break;
			case Button.SHOOT:
			case Button.SHOOT_THREE:
			case Button.LAYUP:
			case Button.DUNK:
			case Button.FADEAWAY:
			case Button.HOOKSHOT:
			case Button.HAIL_MARY:
				int points = Button.SHOOT_THREE == p_choice.name || Button.HAIL_MARY == p_choice.name ? 3 : 2;
				p_handler.startShot(points, p_choice.success && null == p_blocker, Button.DUNK == p_choice.name, p_blocker);
				break;
			case Button.DRIVE:
			case Button.FAKE_SHOT:
				p_handler.startDrive(p_choice.success, 0.1);
				break;
			case Button.POST:
				p_handler.startDrive(p_choice.success, 0.05);
				break;
			case Button.FAST_BREAK:
				p_handler.startDrive(p_choice.success, 0.15);
				break;
			default:
				p_handler.team.hold();
				break;
		}
	}
}
