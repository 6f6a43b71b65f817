/// <summary>
/// The training drill: the team waits at the sideline while the shooter works through the drill's
/// circles.
/// </summary>
[System.Serializable]
public class SidelineIdle : MatchState
{
	[System.NonSerialized]
	private static MatchState s_instance;

	public static MatchState instance()
	{
		if (null == s_instance)
		{
			s_instance = new SidelineIdle();
		}
		return s_instance;
	}

	public override void enter(MatchStateMachine p_stateMachine)
	{
		p_stateMachine.model.setupDrill();
	}

	public override void execute(MatchStateMachine p_stateMachine, double p_alpha)
	{
		p_stateMachine.model.updateDrill(p_alpha);
	}
}
