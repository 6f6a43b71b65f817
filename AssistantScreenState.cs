/// <summary>
/// Shows the assistant screen (tasks, rewards, VIP, scout, gift code).
/// </summary>
[System.Serializable]
public class AssistantScreenState : GameState
{
	public override void enter(GameController p_gameController)
	{
		base.enter(p_gameController);
		UILayer ui = p_gameController.game.getUI();
		ui.wipeCurrent();
		ui.showScreen(UIScreenFactory.ASSISTANT_SCREEN);
	}

	public override void update(GameController p_gameController, int p_time)
	{
		base.update(p_gameController, p_time);
		// Null keeps the screen until a next state is wired.
		string next = p_gameController.takeState(GameState.SCREEN_ASSISTANT);
		if (null != next)
			p_gameController.changeState(next);
	}
}
