/// <summary>
/// Registers the chain fade out, fetch the fans summary, show the fans info screen, fade in.
/// </summary>
[System.Serializable]
public class GotoFansInfo : GameState
{
	public override void enter(GameController p_gameController)
	{
		base.enter(p_gameController);
		p_gameController.connectState(GameState.GOTO_FANSINFO, GameState.FADE_OUT_STATE);
		p_gameController.connectState(GameState.FADE_OUT_STATE, GameState.GET_FANSINFO);
		p_gameController.connectState(GameState.GET_FANSINFO, GameState.SCREEN_FANSINFO);
		p_gameController.connectState(GameState.SCREEN_FANSINFO, GameState.FADE_IN_STATE);
	}

	public override void update(GameController p_gameController, int p_time)
	{
		base.update(p_gameController, p_time);
		string next = p_gameController.takeState(GameState.GOTO_FANSINFO);
		if (null != next)
			p_gameController.changeState(next);
	}
}
