/// <summary>
/// Registers the chain fade out, fetch the personal info, show the personal info screen, fade in.
/// </summary>
[System.Serializable]
public class GotoPersonalInfo : GameState
{
	public override void enter(GameController p_gameController)
	{
		base.enter(p_gameController);
		p_gameController.connectState(GameState.GOTO_PERSONALINFO, GameState.FADE_OUT_STATE);
		p_gameController.connectState(GameState.FADE_OUT_STATE, GameState.GET_PERSONAL_INFO);
		p_gameController.connectState(GameState.GET_PERSONAL_INFO, GameState.SCREEN_PERSONALINFO);
		p_gameController.connectState(GameState.SCREEN_PERSONALINFO, GameState.FADE_IN_STATE);
	}

	public override void update(GameController p_gameController, int p_time)
	{
		base.update(p_gameController, p_time);
		string next = p_gameController.takeState(GameState.GOTO_PERSONALINFO);
		if (null != next)
			p_gameController.changeState(next);
	}
}
