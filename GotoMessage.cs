/// <summary>
/// Registers the chain fade out, show the message screen, fade in, fetch the messages into it.
/// </summary>
[System.Serializable]
public class GotoMessage : GameState
{
	public override void enter(GameController p_gameController)
	{
		base.enter(p_gameController);
		p_gameController.connectState(GameState.GOTO_MESSAGE, GameState.FADE_OUT_STATE);
		p_gameController.connectState(GameState.FADE_OUT_STATE, GameState.SCREEN_MESSAGE);
		p_gameController.connectState(GameState.SCREEN_MESSAGE, GameState.FADE_IN_STATE);
		p_gameController.connectState(GameState.FADE_IN_STATE, GameState.GET_MESSAGE);
	}

	public override void update(GameController p_gameController, int p_time)
	{
		base.update(p_gameController, p_time);
		string next = p_gameController.takeState(GameState.GOTO_MESSAGE);
		if (null != next)
			p_gameController.changeState(next);
	}
}
