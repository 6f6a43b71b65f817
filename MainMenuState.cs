/// <summary>
/// Entered from the splash screen once loading is done: fades the splash out and the landing in
/// (the stadium, or the create-team screen on a first login).
/// </summary>
[System.Serializable]
public class MainMenuState : GameState
{
	public override void enter(GameController p_gameController)
	{
		base.enter(p_gameController);
		p_gameController.connectState(GameState.MAIN_MENU_STATE, GameState.MAINMENU_FADEOUT_STATE);
		p_gameController.connectState(GameState.MAINMENU_FADEOUT_STATE, GameState.LANDING_FADEIN_STATE);
	}

	public override void update(GameController p_gameController, int p_time)
	{
		base.update(p_gameController, p_time);
		string next = p_gameController.takeState(GameState.MAIN_MENU_STATE);
		if (null != next)
			p_gameController.changeState(next);
	}
}
