/// <summary>
/// Registers the chain fade out, fetch the mysterious card count, show the appraise screen, fade in.
/// </summary>
[System.Serializable]
public class GotoMysteriousCard : GameState
{
	public override void enter(GameController p_gameController)
	{
		base.enter(p_gameController);
		p_gameController.connectState(GameState.GOTO_MYSTERIOUSCARD, GameState.FADE_OUT_STATE);
		p_gameController.connectState(GameState.FADE_OUT_STATE, GameState.GET_MYSTERIOUSCARD);
		p_gameController.connectState(GameState.GET_MYSTERIOUSCARD, GameState.SCREEN_CARDAPPRAISE);
		p_gameController.connectState(GameState.SCREEN_CARDAPPRAISE, GameState.FADE_IN_STATE);
	}

	public override void update(GameController p_gameController, int p_time)
	{
		base.update(p_gameController, p_time);
		string next = p_gameController.takeState(GameState.GOTO_MYSTERIOUSCARD);
		if (null != next)
			p_gameController.changeState(next);
	}
}
