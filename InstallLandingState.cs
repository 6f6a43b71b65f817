/// <summary>
/// Installs the landing UI when entered and polls the controller for a state linked to
/// INSTALL_LANDING on each update.
/// </summary>
[System.Serializable]
public class InstallLandingState : GameState
{
    public override void enter(GameController p_gameController)
    {
        base.enter(p_gameController);
        UILayer ui = p_gameController.game.getUI();
        ui.installLandingUI();
        // Alpha 0 leaves the newly installed landing layer fully transparent.
        ui.currentLayer.alpha = 0;
    }

    public override void update(GameController p_gameController, int p_time)
    {
        base.update(p_gameController, p_time);
        string param1 = (string)p_gameController.takeState(GameState.INSTALL_LANDING);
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
