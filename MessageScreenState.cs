/// <summary>
/// Wipes both UI layers and shows the letter screen. Each update polls the controller for a state
/// linked to SCREEN_MESSAGE and switches to it when one is returned.
/// </summary>
[System.Serializable]
public class MessageScreenState : GameState
{
    public override void enter(GameController p_gameController)
    {
        base.enter(p_gameController);
        
        UILayer currentLayer = p_gameController.game.getUI();
        currentLayer.wipeCurrent();
        currentLayer.wipeOver();
        currentLayer.showScreen((int)UILayer.ScreenName.LetterScreen);

        UIContainer actualLayer = currentLayer.currentLayer;
        // The lookup searches the current layer for a child named messageScreen. The as-cast
        // yields null if that child is absent or is not a MessageScreen.
        MessageScreen messageScreen = actualLayer.getChildBy("messageScreen") as MessageScreen;
        
    }

    public override void update(GameController p_gameController, int p_time)
    {
        
        base.update(p_gameController, p_time);
        
        string param1 = (string)p_gameController.takeState(GameState.SCREEN_MESSAGE);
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
