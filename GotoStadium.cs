/// <summary>
/// Registers the chain fade out, show the stadium, fade in.
/// </summary>
[System.Serializable]
public class GotoStadium : GameState
{
	public override void enter(GameController p_gameController)
	{
		base.enter(p_gameController);
		// FADE_OUT_STATE is also connected by the other Goto states to their own next step, so
		// this enter links it to SCREEN_STADIUM each time the stadium opens.
		p_gameController.connectState(GameState.GOTO_STADIUM, GameState.FADE_OUT_STATE);
		p_gameController.connectState(GameState.FADE_OUT_STATE, GameState.SCREEN_STADIUM);
		p_gameController.connectState(GameState.SCREEN_STADIUM, GameState.FADE_IN_STATE);
	}

	public override void update(GameController p_gameController, int p_time)
	{
		base.update(p_gameController, p_time);
		// Only a non-null state taken for GOTO_STADIUM leads to a change; with null, update leaves
		// this state as the current one.
		string next = p_gameController.takeState(GameState.GOTO_STADIUM);
		if (null != next)
			p_gameController.changeState(next);
	}
}
