/// <summary>
/// The other team has the ball: every player guards his man.
/// </summary>
[System.Serializable]
public class TeamDefend : TeamState
{
	[System.NonSerialized]
	private static TeamState s_instance;

	/// <summary>
	/// One shared instance serves both teams, and Team.update finds a defending team by comparing
	/// its state to this instance, so it must never be replaced.
	/// </summary>
	public static TeamState instance()
	{
		if (null == s_instance)
		{
			s_instance = new TeamDefend();
		}
		return s_instance;
	}

	public virtual void enter(TeamStateMachine p_stateMachine)
	{
		p_stateMachine.team.setPlayersState(PlayerDefense.instance());
		// Reloads the plays from the team data, so Team.getDefenseSlot takes its gap from the
		// defensive play now set.
		choosePlay(p_stateMachine);
	}

	public virtual void execute(TeamStateMachine p_stateMachine, double p_alpha)
	{
	}

	public virtual void exit(TeamStateMachine p_stateMachine)
	{
	}

	public virtual void choosePlay(TeamStateMachine p_stateMachine)
	{
		p_stateMachine.team.updatePlay();
	}
}
