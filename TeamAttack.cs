/// <summary>
/// The team has the ball. The handler brings it to his spot while the others take theirs; then a
/// decision opens, and the team waits while the chosen action plays out. A catch, an offensive
/// rebound or a hold starts the lead-up to the next decision.
/// </summary>
[System.Serializable]
public class TeamAttack : TeamState
{
	[System.NonSerialized]
	private static TeamState s_instance;

	public static TeamState instance()
	{
		if (null == s_instance)
		{
			s_instance = new TeamAttack();
		}
		return s_instance;
	}

	public virtual void enter(TeamStateMachine p_stateMachine)
	{
		Team team = p_stateMachine.team;
		team.newPhase(30);
		team.lastPasser = null;
		team.held = false;
		team.fastBreak = true;
		team.setPlayersState(PlayerOffense.instance());
		choosePlay(p_stateMachine);
	}

	public virtual void execute(TeamStateMachine p_stateMachine, double p_alpha)
	{
		Team team = p_stateMachine.team;
		Match match = team.match;
		if (!match.isInPlay())
		{
			return;
		}
		team.phaseTicks += p_alpha;
		Player handler = match.ball.owner;
		bool holding = null != handler && handler.team == team && handler.hasBall() && null == handler.action.state;
		switch (team.phase)
		{
			case Team.PHASE_SETUP:
				if (!holding)
				{
					return;
				}
				Vector2D slot = new Vector2D();
				team.getOffenseSlot(handler, slot);
				bool arrived = handler.position2D.distanceTo(slot) < 3;
				if ((arrived && team.phaseTicks >= team.decisionDelay) || team.phaseTicks >= team.decisionDelay + 60)
				{
					team.phase = Team.PHASE_DECIDE;
					match.openDecision(team);
				}
				break;
			case Team.PHASE_DECIDE:
				if (!match.decisionOpen)
				{
					team.phase = Team.PHASE_ACTION;
					team.phaseTicks = 0;
				}
				break;
			default:
				// The action ended with the ball still in hand (a hold, a blocked pass lane): go again.
				if (holding && team.phaseTicks > 30)
				{
					team.newPhase(20);
				}
				break;
		}
	}

	public virtual void exit(TeamStateMachine p_stateMachine)
	{
	}

	public virtual void choosePlay(TeamStateMachine p_stateMachine)
	{
		p_stateMachine.team.updatePlay();
	}
}
