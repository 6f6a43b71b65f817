/// <summary>
/// Wipes both UI layers, shows the ranking screen, and asks it to render the player's group team.
/// Each update polls for a state linked to SCREEN_RANKING.
/// </summary>
[System.Serializable]
public class RankingScreenState : GameState
{
    public override void enter(GameController p_gameController)
    {
        base.enter(p_gameController);
        UILayer ui = p_gameController.game.getUI();
        ui.wipeCurrent();
        ui.wipeOver();
        ui.showScreen((int)UILayer.ScreenName.RankingScreen);

        UIContainer actualLayer = ui.currentLayer;
        // The as-cast yields null if no child named rankingScreen of that type exists in the
        // current layer; the next call then throws.
        RankingScreen rankingScreen = actualLayer.getChildBy("rankingScreen") as RankingScreen;
        rankingScreen.renderMyGroupTeam();
    }

    public override void update(GameController p_gameController, int p_time)
    {
        base.update(p_gameController, p_time);

        string param1 = (string)p_gameController.takeState(GameState.SCREEN_RANKING);
        if (null != param1)
        {
            p_gameController.changeState(param1);
        }
    }

    public override void exit(GameController p_gameController)
    {
        base.exit(p_gameController);
    }
}
