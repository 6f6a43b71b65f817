/// <summary>
/// Out of play (before the match, between periods, after it, at a drill's sideline): the players
/// stop what they were doing and gather in front of the bench, and any open decision is dropped.
/// </summary>
[System.Serializable]
public class TeamHuddle : TeamState
{
	[System.NonSerialized]
	private static TeamState s_instance;

	public static TeamState instance()
	{
		if (null == s_instance)
		{
			s_instance = new TeamHuddle();
		}
		return s_instance;
	}

	public virtual void enter(TeamStateMachine p_stateMachine)
	{
		Team team = p_stateMachine.team;
		team.match.cancelDecision();
		team.setPlayersState(PlayerIdle.instance());
		for (int i = 0; i < team.courtPlayers.Count; i++)
		{
			team.courtPlayers[i].action.changeState(null);
			team.courtPlayers[i].height = 0;
		}
	}

	public virtual void execute(TeamStateMachine p_stateMachine, double p_alpha)
	{
	}

	public virtual void exit(TeamStateMachine p_stateMachine)
	{
	}

	public virtual void choosePlay(TeamStateMachine p_stateMachine)
	{
	}
}
