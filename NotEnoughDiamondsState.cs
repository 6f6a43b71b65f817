/*
 * Shows an error popup over the existing UI when the player lacks diamonds. The popup carries the
 * TXT_ERROR_NODIMONDS message, a title from the TXT_TITLE_ERRORNOCOINS key, and a storeCategory
 * pointing at the diamond store screen. The popup is held in m_screen until exit disposes of it.
 * Update never changes state itself.
 */
using UnityEngine;

[System.Serializable]
public class NotEnoughDiamondsState : GameState
{
    private Game m_game;
    private EnhanceErrorPopup m_screen;

    public override void enter(GameController p_gameController)
    {
        Debug.Log("NotEnoughDiamondsState");

        base.enter(p_gameController);

        m_game = p_gameController.game;

        UILayer ui = p_gameController.game.getUI();

        string message = Localization.getString("TXT_ERROR_NODIMONDS");

        m_screen = m_game.getUI().showScreenOver((int)UILayer.ScreenName.ErrorPopup) as EnhanceErrorPopup;
        m_screen.setMessage("TXT_ERROR_NODIMONDS", new string[] { (string.Empty) });
        m_screen.setTitle(Localization.getString("TXT_TITLE_ERRORNOCOINS"));
        m_screen.storeCategory = (int)UILayer.ScreenName.DiamondStoreScreen;
    }

    public override void update(GameController p_gameController, int p_time)
    {
        base.update(p_gameController, p_time);
    }

    public override void exit(GameController p_gameController)
    {
        base.exit(p_gameController);
        // The null check skips dispose when no popup was stored; the as-cast in enter gives null
        // for a screen that is not an EnhanceErrorPopup.
        if (null != m_screen)
            m_screen.dispose();
        m_screen = null;
    }
}
