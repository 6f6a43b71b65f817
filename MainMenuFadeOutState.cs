/*
 * Fades the UI out on entry. Update time accumulates in m_time, and once it passes 501 the state
 * changes to the successor linked to MAINMENU_FADEOUT_STATE.
 */
using UnityEngine;

[System.Serializable]
public class MainMenuFadeOutState : GameState
{
	private float m_time;

    public MainMenuFadeOutState()
    {
    }

	public override void enter(GameController p_gameController)
	{
        base.enter(p_gameController);

		Game game = p_gameController.game;
		UILayer ui = game.getUI();

		ui.fadeOut();

		// Reset on every entry so each fade-out is timed from zero.
		m_time = 0;
	}

	public override void update(GameController p_gameController, int p_time)
	{
        base.update(p_gameController, p_time);
        m_time += p_time;

		if (m_time > 501)
		{
			string newState = p_gameController.takeState(GameState.MAINMENU_FADEOUT_STATE);
			if (null != newState)
			{
				p_gameController.changeState(newState);
			}
		}
	}
}
