/// <summary>
/// Registers the chain fade out, search a PvP opponent, show the PvP start screen, fade in.
/// </summary>
[System.Serializable]
public class GotoPVPStart : GameState
{
	public override void enter(GameController p_gameController)
	{
		base.enter(p_gameController);
		p_gameController.connectState(GameState.GOTO_PVP_START, GameState.FADE_OUT_STATE);
		p_gameController.connectState(GameState.FADE_OUT_STATE, GameState.GET_PVPINFO);
		p_gameController.connectState(GameState.GET_PVPINFO, GameState.SCREEN_PVP_START);
		p_gameController.connectState(GameState.SCREEN_PVP_START, GameState.FADE_IN_STATE);
	}

	public override void update(GameController p_gameController, int p_time)
	{
		base.update(p_gameController, p_time);
		string next = p_gameController.takeState(GameState.GOTO_PVP_START);
		if (null != next)
			p_gameController.changeState(next);
	}
}
