/*
 * Installs the landing UI, fades it in and starts the looping menu music. m_time accumulates
 * update time, and once it passes 501 the state follows the successor linked to
 * LANDING_FADEIN_STATE.
 */
using UnityEngine;

[System.Serializable]
public class LandingFadeInState : GameState
{
    private float m_time;

    public LandingFadeInState()
    {
    }

    public override void enter(GameController p_gameController)
    {
        base.enter(p_gameController);
        Game game = p_gameController.game;
        UILayer ui = game.getUI();
        
        ui.installLandingUI();
        ui.fadeIn();
        
        // Reset on every entry so each fade-in is timed from zero.
        m_time = 0f;

        SoundManager.getInstance().play("fight_the_beat", 0, LoopType.INFINITE);
    }

    public override void update(GameController p_gameController, int p_time)
    {
        base.update(p_gameController, p_time);

        m_time += p_time;

        // At 16 per update, the 32nd update reaches 512 and is the first to pass.
        if (m_time > 501)
        {
            string newState = p_gameController.takeState(GameState.LANDING_FADEIN_STATE);
            if (null != newState)
            {
                p_gameController.changeState(newState);
            }
        }
    }
}
