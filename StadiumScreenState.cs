/// <summary>
/// Wipes the current UI layer and shows the stadium screen. It then shows the screen's message and
/// assistant notices and starts the fight_the_beat sound. Each update polls for a state linked to
/// SCREEN_STADIUM.
/// </summary>
[System.Serializable]
public class StadiumScreenState : GameState
{
    public override void enter(GameController p_gameController)
    {
        base.enter(p_gameController);
        UILayer ui = p_gameController.game.getUI();
        StadiumScreen screen = null;
        ui.wipeCurrent();
        // The direct cast throws InvalidCastException if showScreen returns anything other than a
        // StadiumScreen, unlike the as-casts elsewhere.
        screen = (StadiumScreen)ui.showScreen((int)UILayer.ScreenName.StadiumScreen);
        
        screen.showMessageNotice();
        screen.showAssistantNotice();

        SoundManager.getInstance().play("fight_the_beat", 0, -1, null, null, true);
    }

    public override void update(GameController p_gameController, int p_time)
    {
        base.update(p_gameController, p_time);

        string param1 = (string)p_gameController.takeState(GameState.SCREEN_STADIUM);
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
