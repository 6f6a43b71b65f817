/// <summary>
/// Enter shows the match intro window and then starts the match. Update adds nothing to the base
/// class, so this class never changes state on its own.
/// </summary>
[System.Serializable]
public class MatchIntroScreenState : GameState
{
    public override void enter(GameController p_gameController)
    {
        base.enter(p_gameController);
        UILayer ui = p_gameController.game.getUI();
        ui.showMatchIntroWindow();

        p_gameController.game.startMatch();

    }
    
    public override void update(GameController p_gameController, int p_time)
    {
        base.update(p_gameController, p_time);
    }
    
    public override void exit(GameController p_gameController)
    {
        base.exit(p_gameController);
    }
}
