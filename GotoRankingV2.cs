/// <summary>
/// Registers the chain fade out, fetch my group ranking, show the ranking screen (which draws it),
/// fade in.
/// </summary>
[System.Serializable]
public class GotoRankingV2 : GameState
{
	public override void enter(GameController p_gameController)
	{
		base.enter(p_gameController);
		p_gameController.connectState(GameState.GOTO_RANKING_V2, GameState.FADE_OUT_STATE);
		p_gameController.connectState(GameState.FADE_OUT_STATE, GameState.GET_MY_GROUP);
		p_gameController.connectState(GameState.GET_MY_GROUP, GameState.SCREEN_RANKING);
		p_gameController.connectState(GameState.SCREEN_RANKING, GameState.FADE_IN_STATE);
	}

	public override void update(GameController p_gameController, int p_time)
	{
		base.update(p_gameController, p_time);
		string next = p_gameController.takeState(GameState.GOTO_RANKING_V2);
		if (null != next)
			p_gameController.changeState(next);
	}
}
