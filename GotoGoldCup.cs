/// <summary>
/// Registers the chain fade out, show the gold cup screen, fade in.
/// </summary>
[System.Serializable]
public class GotoGoldCup : GameState
{
	public override void enter(GameController p_gameController)
	{
		base.enter(p_gameController);
		p_gameController.connectState(GameState.GOTO_GOLDCUP, GameState.FADE_OUT_STATE);
		p_gameController.connectState(GameState.FADE_OUT_STATE, GameState.SCREEN_GOLDCUP);
		p_gameController.connectState(GameState.SCREEN_GOLDCUP, GameState.FADE_IN_STATE);
	}

	public override void update(GameController p_gameController, int p_time)
	{
		base.update(p_gameController, p_time);
		string next = p_gameController.takeState(GameState.GOTO_GOLDCUP);
		if (null != next)
			p_gameController.changeState(next);
	}
}
