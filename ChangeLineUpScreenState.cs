/// <summary>
/// Shows the change lineup screen for the starter picked on the lineup screen.
/// </summary>
[System.Serializable]
public class ChangeLineUpScreenState : GameState
{
	public override void enter(GameController p_gameController)
	{
		base.enter(p_gameController);
		UILayer ui = p_gameController.game.getUI();
		ui.wipeCurrent();
		ui.wipeOver();
		ui.showScreen(UIScreenFactory.CHANGE_LINEUP_SCREEN);
	}

	public override void update(GameController p_gameController, int p_time)
	{
		base.update(p_gameController, p_time);
		// Null keeps the screen until a next state is wired.
		string next = p_gameController.takeState(GameState.SCREEN_CHANGELINEUP);
		if (null != next)
			p_gameController.changeState(next);
	}
}
