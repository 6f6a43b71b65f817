/// <summary>
/// Shows the mysterious card appraise screen.
/// </summary>
[System.Serializable]
public class CardAppraiseScreenState : GameState
{
	public override void enter(GameController p_gameController)
	{
		base.enter(p_gameController);
		UILayer ui = p_gameController.game.getUI();
		ui.wipeCurrent();
		ui.wipeOver();
		ui.showScreen(UIScreenFactory.CARD_APPRAISE_SCREEN);
	}

	public override void update(GameController p_gameController, int p_time)
	{
		base.update(p_gameController, p_time);
		// Null keeps the screen until a next state is wired.
		string next = p_gameController.takeState(GameState.SCREEN_CARDAPPRAISE);
		if (null != next)
			p_gameController.changeState(next);
	}
}
