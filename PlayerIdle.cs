/// <summary>
/// A player out of play (before the match, in a huddle, at the sideline of a drill): walks to the
/// spot the team gives him and stands there.
/// </summary>
[System.Serializable]
public class PlayerIdle : PlayerState
{
	[System.NonSerialized]
	private static PlayerState s_instance;

	public static PlayerState instance()
	{
		if (null == s_instance)
		{
			s_instance = new PlayerIdle();
		}
		return s_instance;
	}

	public virtual void enter(PlayerStateMachine p_stateMachine)
	{
	}

	public virtual void execute(PlayerStateMachine p_stateMachine, double p_alpha)
	{
		Player player = p_stateMachine.player;
		player.team.getIdleSlot(player, player.target);
	}

	public virtual void exit(PlayerStateMachine p_stateMachine)
	{
	}

	public virtual bool handleMessage(GameMessage p_msg, PlayerStateMachine p_stateMachine)
	{
		return false;
	}

	public virtual void chooseNewAction(PlayerStateMachine p_stateMachine)
	{
	}

	public virtual string rulesFileName()
	{
		return "PlayerIdle";
	}
}
