/// <summary>
/// Registers the chain fade out, show the change lineup screen for ChangeLineUpScreen.curPlayerCard,
/// fade in.
/// </summary>
[System.Serializable]
public class GotoChangeLineUp : GameState
{
	public override void enter(GameController p_gameController)
	{
		base.enter(p_gameController);
		p_gameController.connectState(GameState.GOTO_CHANGELINEUP, GameState.FADE_OUT_STATE);
		p_gameController.connectState(GameState.FADE_OUT_STATE, GameState.SCREEN_CHANGELINEUP);
		p_gameController.connectState(GameState.SCREEN_CHANGELINEUP, GameState.FADE_IN_STATE);
	}

	public override void update(GameController p_gameController, int p_time)
	{
		base.update(p_gameController, p_time);
		string next = p_gameController.takeState(GameState.GOTO_CHANGELINEUP);
		if (null != next)
			p_gameController.changeState(next);
	}
}
