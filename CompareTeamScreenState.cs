/// <summary>
/// Shows the compare-team screen on a freshly wiped current UI layer. Each update asks the
/// controller for a state name linked to SCREEN_COMPARETEAM and switches to it whenever one is
/// returned.
/// </summary>
[System.Serializable]
public class CompareTeamScreenState : GameState
{
    public override void enter(GameController p_gameController)
    {
        base.enter(p_gameController);
        UILayer ui = p_gameController.game.getUI();
        ui.wipeCurrent();
        CompareTeamScreen screen = ui.showScreen((int)UILayer.ScreenName.CompareTeamScreen) as CompareTeamScreen;
    }

    public override void update(GameController p_gameController, int p_time)
    {
        base.update(p_gameController, p_time);

        string param1 = (string)p_gameController.takeState(GameState.SCREEN_COMPARETEAM);
        if (null != param1)
        {
            p_gameController.changeState(param1);
        }
    }
}
