/// <summary>
/// Wipes the current UI layer and shows the fans info screen. Each update polls the controller for
/// a state linked to SCREEN_FANSINFO and changes to it when one comes back.
/// </summary>
[System.Serializable]
public class FansInfoScreenState : GameState
{
    public override void enter(GameController p_gameController)
    {
        base.enter(p_gameController);
        UILayer ui = p_gameController.game.getUI();
        ui.wipeCurrent();

        ui.showScreen((int)UILayer.ScreenName.FansInfoScreen);
    }

    public override void update(GameController p_gameController, int p_time)
    {
        base.update(p_gameController, p_time);

        string param1 = (string)p_gameController.takeState(GameState.SCREEN_FANSINFO);
        // A null result leaves the screen in place until a later update.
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
