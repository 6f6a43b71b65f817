/// <summary>
/// Registers the chain fade out, fetch the assistant lists, show the assistant screen, fade in.
/// </summary>
[System.Serializable]
public class GotoAssistant : GameState
{
	public override void enter(GameController p_gameController)
	{
		base.enter(p_gameController);
		p_gameController.connectState(GameState.GOTO_ASSISTANT, GameState.FADE_OUT_STATE);
		p_gameController.connectState(GameState.FADE_OUT_STATE, GameState.GET_ASSISTANT);
		p_gameController.connectState(GameState.GET_ASSISTANT, GameState.SCREEN_ASSISTANT);
		p_gameController.connectState(GameState.SCREEN_ASSISTANT, GameState.FADE_IN_STATE);
	}

	public override void update(GameController p_gameController, int p_time)
	{
		base.update(p_gameController, p_time);
		string next = p_gameController.takeState(GameState.GOTO_ASSISTANT);
		if (null != next)
			p_gameController.changeState(next);
	}
}
