/// <summary>
/// Hides the in-match UI and opens the match option window when entered.
/// </summary>
[System.Serializable]
public class MatchOptionScreenState : GameState
{
    public override void enter(GameController p_gameController)
    {
        UILayer ui;
        ui = p_gameController.game.getUI();
        ui.hideMatchUI();
        ui.showMatchOptionWindow();
    }
}
