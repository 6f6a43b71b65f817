/// <summary>
/// Wipes both the current and the over UI layers, then shows the equipment screen. Each update
/// switches to the state the controller links to SCREEN_EQUIPMENTSCREEN, and stays put while it
/// returns null.
/// </summary>
[System.Serializable]
public class EquipmentScreenState : GameState
{
    public override void enter(GameController p_gameController)
    {
        base.enter(p_gameController);
        UILayer ui = p_gameController.game.getUI();
        ui.wipeCurrent();
        ui.wipeOver();

        ui.showScreen((int)UILayer.ScreenName.EquipmentScreen);
    }

    public override void update(GameController p_gameController, int p_time)
    {
        base.update(p_gameController, p_time);

        string param1 = (string)p_gameController.takeState(GameState.SCREEN_EQUIPMENTSCREEN);
        // Null means no transition is linked yet, so this state keeps running.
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
