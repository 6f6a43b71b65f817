/// <summary>
/// Starts a UI fade-out on entry. It then waits until more than 501 of the accumulated p_time have
/// passed before following the link for FADE_OUT_STATE.
/// </summary>
[System.Serializable]
public class ScreenFadeOutState : GameState
{

    private float m_time;

    public override void enter(GameController p_gameController)
    {
        base.enter(p_gameController);
        UILayer ui = p_gameController.game.getUI();
        ui.fadeOut();
        m_time = 0;
    }

    public override void update(GameController p_gameController, int p_time)
    {
        base.update(p_gameController, p_time);

        m_time += p_time;
        // The wait is strict: with p_time 16 per update, m_time is 496 after 31 calls and 512
        // after 32, so the first check can pass on the 32nd call.
        if (m_time > 501)
        {
            string param1 = (string)p_gameController.takeState(GameState.FADE_OUT_STATE);
            if (null != param1)
            {
                p_gameController.changeState(param1);
            }
        }
    }

    public override void exit(GameController p_gameController)
    {
        base.exit(p_gameController);
        
        UILayer ui = p_gameController.game.getUI();
        
    }
}
