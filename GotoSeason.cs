/// <summary>
/// Registers the chain fade out, fetch the next league opponent, show the season screen, fade in.
/// </summary>
[System.Serializable]
public class GotoSeason : GameState
{
	public override void enter(GameController p_gameController)
	{
		base.enter(p_gameController);
		p_gameController.connectState(GameState.GOTO_SEASON, GameState.FADE_OUT_STATE);
		p_gameController.connectState(GameState.FADE_OUT_STATE, GameState.GET_LEAGUENPCINFO);
		p_gameController.connectState(GameState.GET_LEAGUENPCINFO, GameState.SCREEN_SEASON);
		p_gameController.connectState(GameState.SCREEN_SEASON, GameState.FADE_IN_STATE);
	}

	public override void update(GameController p_gameController, int p_time)
	{
		base.update(p_gameController, p_time);
		string next = p_gameController.takeState(GameState.GOTO_SEASON);
		if (null != next)
			p_gameController.changeState(next);
	}
}
