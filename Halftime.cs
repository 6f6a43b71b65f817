/// <summary>
/// The break after a period that is not the last: half time after the first half, or the break
/// before an overtime. The game shows its window; closing it (Match.resumeMatch) starts the next
/// period.
/// </summary>
[System.Serializable]
public class Halftime : MatchState
{
	[System.NonSerialized]
	private static MatchState s_instance;

	public static MatchState instance()
	{
		if (null == s_instance)
		{
			s_instance = new Halftime();
		}
		return s_instance;
	}

	public override void enter(MatchStateMachine p_stateMachine)
	{
		Match match = p_stateMachine.model;
		match.gameClock.stop();
		match.huddleTeams();
		match.onBreak();
	}

	public override bool handleMessage(GameMessage p_msg, MatchStateMachine p_stateMachine)
	{
		if (MatchMessage.RESUME != p_msg.type)
		{
			return false;
		}
		p_stateMachine.model.nextPeriod();
		p_stateMachine.changeState(StartMatch.instance());
		return true;
	}
}
