/// <summary>
/// Wipes the current UI layer and shows the match reward screen. Each update polls the controller
/// for a state linked to SCREEN_MATCHREWARD and switches to it when one is returned.
/// </summary>
[System.Serializable]
public class MatchRewardScreenState : GameState
{
    public override void enter(GameController p_gameController)
    {

        base.enter(p_gameController);
        UILayer ui = p_gameController.game.getUI();
        ui.wipeCurrent();
        MatchRewardScreen screen = ui.showScreen((int)UILayer.ScreenName.MatchRewardScreen) as MatchRewardScreen;

    }

    public override void update(GameController p_gameController, int p_time)
    {

        base.update(p_gameController, p_time);

        string param1 = (string)p_gameController.takeState(GameState.SCREEN_MATCHREWARD);
        // A null result leaves the reward screen in place until a later update.
        if (null != param1)
        {
            p_gameController.changeState(param1);
        }
    }
}
