/// <summary>
/// Wipes both UI layers, resets the UI alpha, and then shows the PVP search screen. Each update
/// switches to the state linked to SCREEN_PVP_SEARCH once the controller returns one.
/// </summary>
[System.Serializable]
public class PVPSearchScreenState : GameState
{
    public override void enter(GameController p_gameController)
    {


        base.enter(p_gameController);
        UILayer ui = p_gameController.game.getUI();
        ui.wipeCurrent();
        ui.wipeOver();
        ui.resetAlpha();
        ui.showScreen((int)UILayer.ScreenName.PVPSearchScreen);
        
    }

    public override void update(GameController p_gameController, int p_time)
    {
        base.update(p_gameController, p_time);

        string param1 = (string)p_gameController.takeState(GameState.SCREEN_PVP_SEARCH);
        // A null result leaves the search screen running until a later update.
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
