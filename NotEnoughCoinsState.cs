/// <summary>
/// Shows an error popup over the existing UI when the player lacks coins. The popup carries the
/// TXT_ERROR_NOCOINS message, a localized title, and a storeCategory pointing at the coin store
/// screen. The popup is kept in m_screen so exit can dispose of it. Update never changes state
/// itself.
/// </summary>
[System.Serializable]
public class NotEnoughCoinsState : GameState
{
    private Game m_game;
    private EnhanceErrorPopup m_screen;

    public override void enter(GameController p_gameController)
    {

        base.enter(p_gameController);

        m_game = p_gameController.game;

        UILayer ui = p_gameController.game.getUI();

        string message = Localization.getString("TXT_ERROR_NOCOINS");

        m_screen = m_game.getUI().showScreenOver((int)UILayer.ScreenName.ErrorPopup) as EnhanceErrorPopup;
        m_screen.setMessage("TXT_ERROR_NOCOINS", new string[] { (string.Empty) });
        m_screen.setTitle(Localization.getString("TXT_TITLE_ERRORNOCOINS"));
        m_screen.storeCategory = (int)UILayer.ScreenName.CoinStoreScreen; 
    }

    public override void update(GameController p_gameController, int p_time)
    {
        base.update(p_gameController, p_time);
    }

    public override void exit(GameController p_gameController)
    {
        base.exit(p_gameController);
        // The null check skips dispose when no popup was stored.
        if (null != m_screen)
            m_screen.dispose();
        m_screen = null;
    }
}
