/// <summary>
/// A player of the defending team: stays between his man and the basket at the gap the team's
/// defensive play asks for, or goes after a loose ball if he is the team's chaser. Defenders pick
/// no action of their own; their ratings enter the attackers' success rates.
/// </summary>
[System.Serializable]
public class PlayerDefense : PlayerState
{
	[System.NonSerialized]
	private static PlayerState s_instance;

	public static PlayerState instance()
	{
		if (null == s_instance)
		{
			s_instance = new PlayerDefense();
		}
		return s_instance;
	}

	public virtual void enter(PlayerStateMachine p_stateMachine)
	{
	}

	public virtual void execute(PlayerStateMachine p_stateMachine, double p_alpha)
	{
		Player player = p_stateMachine.player;
		Team team = player.team;
		if (team.chaser == player)
		{
			player.target.copy(player.match.ball.position2D);
			return;
		}
		team.getDefenseSlot(player, player.target);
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
		return "PlayerDefense";
	}
}
