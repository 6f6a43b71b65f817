/// <summary>
/// The match is over: the clock stops, the teams go to their benches and the game shows the
/// results.
/// </summary>
[System.Serializable]
public class GameOver : MatchState
{
	[System.NonSerialized]
	private static MatchState s_instance;

	public static MatchState instance()
	{
		if (null == s_instance)
		{
			s_instance = new GameOver();
		}
		return s_instance;
	}

	public override void enter(MatchStateMachine p_stateMachine)
	{
		Match match = p_stateMachine.model;
		match.gameClock.stop();
		match.huddleTeams();
		match.onGameOver();
	}
}
