/// <summary>
/// Wipes the current UI layer and shows the create-team screen. Update then polls the controller
/// for a state linked to SCREEN_CREATETEAM.
/// </summary>
[System.Serializable]
public class CreateTeamScreenState : GameState
{
    public override void enter(GameController p_gameController)
    {
        base.enter(p_gameController);
        UILayer ui = p_gameController.game.getUI();
        ui.wipeCurrent();
        ui.showScreen((int)UILayer.ScreenName.CreateTeamScreen);
    }

    public override void update(GameController p_gameController, int p_time)
    {
        base.update(p_gameController, p_time);

        string param1 = (string)p_gameController.takeState(GameState.SCREEN_CREATETEAM);
        // A null result means nothing is linked yet, so the screen stays until a later update
        // returns a name.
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
