/// <summary>
/// No match is on (the machine starts here): the clock is stopped, no decision is open and both
/// teams stand in front of their benches.
/// </summary>
[System.Serializable]
public class Initialize : MatchState
{
	[System.NonSerialized]
	private static MatchState s_instance;

	public static MatchState instance()
	{
		if (null == s_instance)
		{
			s_instance = new Initialize();
		}
		return s_instance;
	}

	public override void enter(MatchStateMachine p_stateMachine)
	{
		Match match = p_stateMachine.model;
		if (null == match)
		{
			return;
		}
		match.gameClock.stop();
		match.huddleTeams();
	}
}
