/// <summary>
/// Starts a UI fade-in on entry. Each update then switches to the state linked to FADE_IN_STATE as
/// soon as the controller returns one, without waiting for the fade.
/// </summary>
[System.Serializable]
public class ScreenFadeInState : GameState
{
    public override void enter(GameController p_gameController)
    {
        base.enter(p_gameController);
        UILayer ui = p_gameController.game.getUI();
        ui.fadeIn();
    }

    public override void update(GameController p_gameController, int p_time)
    {
        base.update(p_gameController, p_time);

        string param1 = (string)p_gameController.takeState(GameState.FADE_IN_STATE);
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
