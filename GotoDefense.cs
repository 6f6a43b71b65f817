/// <summary>
/// Registers the chain fade out, show the message screen, fade in, fetch the battle reports. The
/// caller sets the report type (apiData "battleReportType") and MessageScreen.s_defaultIndex first, so
/// the screen opens on the defense tab and the list fills it.
/// </summary>
[System.Serializable]
public class GotoDefense : GameState
{
	public override void enter(GameController p_gameController)
	{
		base.enter(p_gameController);
		p_gameController.connectState(GameState.GOTO_DEFENSE, GameState.FADE_OUT_STATE);
		p_gameController.connectState(GameState.FADE_OUT_STATE, GameState.SCREEN_MESSAGE);
		p_gameController.connectState(GameState.SCREEN_MESSAGE, GameState.FADE_IN_STATE);
		p_gameController.connectState(GameState.FADE_IN_STATE, GameState.GET_BATTLE_REPORT);
	}

	public override void update(GameController p_gameController, int p_time)
	{
		base.update(p_gameController, p_time);
		string next = p_gameController.takeState(GameState.GOTO_DEFENSE);
		if (null != next)
			p_gameController.changeState(next);
	}
}
