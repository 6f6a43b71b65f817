/*
 * Shows the buy boosts screen over the match and waits for it to close. Once the screen reports
 * disposed, the controller returns directly to IN_MATCH_STATE rather than to a linked successor.
 */
using UnityEngine;

[System.Serializable]
public class MatchBuyBoostsState : GameState
{
    private MatchBuyBoostScreen m_screen;
    private Game m_game;

    public MatchBuyBoostsState()
    {
    }

    public override void enter(GameController p_gameController)
    {
        base.enter(p_gameController);

        m_game = p_gameController.game;

        UILayer ui = m_game.getUI();
        m_screen = ui.showScreenOver(LayerConstant.MATCH_BUYBOOSTS) as MatchBuyBoostScreen;
    }

    public override void update(GameController p_gameController, int p_time)
    {
        base.update(p_gameController, p_time);

        // The null check covers the screen cast failing in enter and the reference being cleared
        // by exit.
        if (null != m_screen && m_screen.disposed)
        {
            p_gameController.changeState(GameState.IN_MATCH_STATE);
        }
    }

    public override void exit(GameController p_gameController)
    {
        base.exit(p_gameController);
        m_screen = null;
    }
}
