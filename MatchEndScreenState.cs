/// <summary>
/// Forwards enter, update and exit to the base class only. It shows no screen and never requests a
/// transition by itself.
/// </summary>
[System.Serializable]
public class MatchEndScreenState : GameState
{
    public override void enter(GameController p_gameController)
    {
        base.enter(p_gameController);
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
