/// <summary>
/// Shows the game's error in a popup; player input elsewhere is blocked while this state is on
/// (Game.canInteract). Closing the popup goes to the state linked to ERROR_STATE, or back to the
/// login when nothing is linked.
/// </summary>
[System.Serializable]
public class ErrorState : GameState
{
	private bool m_closed;

	public override void enter(GameController p_gameController)
	{
		base.enter(p_gameController);
		m_closed = false;

		Game game = p_gameController.game;
		ErrorPopup popup = new ErrorPopup(game, Localization.getString("TXT_TITLE_ERROR"), game.error, true);
		popup.addCloseFunction(new ApiCallback(onClose));
		game.getUI().errorLayer.addElement(popup);
	}

	public override void update(GameController p_gameController, int p_time)
	{
		base.update(p_gameController, p_time);
		if (m_closed)
		{
			string next = p_gameController.takeState(GameState.ERROR_STATE);
			p_gameController.changeState(null != next ? next : GameState.GAME_AUTHORIZING_STATE);
		}
	}

	public override void exit(GameController p_gameController)
	{
		base.exit(p_gameController);
		p_gameController.game.error = null;
	}

	private void onClose()
	{
		m_closed = true;
	}
}
