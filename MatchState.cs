/// <summary>
/// One state of the match flow run by MatchStateMachine. The states are shared singletons that keep
/// their data on the Match, so each call receives the machine.
/// </summary>
[System.Serializable]
public class MatchState
{
	public virtual void enter(MatchStateMachine p_stateMachine)
	{
	}

	public virtual void execute(MatchStateMachine p_stateMachine, double p_alpha)
	{
	}

	public virtual void exit(MatchStateMachine p_stateMachine)
	{
	}

	/// <summary>
	/// False declines the message, so the machine's fallback handles it.
	/// </summary>
	public virtual bool handleMessage(GameMessage p_msg, MatchStateMachine p_stateMachine)
	{
		return false;
	}
}
