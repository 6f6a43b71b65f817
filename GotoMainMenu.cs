/// <summary>
/// Goes back to the landing from another screen: fades the current screen out, builds the landing
/// UI again and fades it in.
/// </summary>
[System.Serializable]
public class GotoMainMenu : GameState
{
	public override void enter(GameController p_gameController)
	{
		base.enter(p_gameController);
		p_gameController.connectState(GameState.GOTO_MAINMENU, GameState.MAINMENU_FADEOUT_STATE);
		p_gameController.connectState(GameState.MAINMENU_FADEOUT_STATE, GameState.INSTALL_LANDING);
		p_gameController.connectState(GameState.INSTALL_LANDING, GameState.FADE_IN_STATE);
	}

	public override void update(GameController p_gameController, int p_time)
	{
		base.update(p_gameController, p_time);
		string next = p_gameController.takeState(GameState.GOTO_MAINMENU);
		if (null != next)
			p_gameController.changeState(next);
	}
}
