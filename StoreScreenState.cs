/// <summary>
/// Shows the store screen on a wiped current layer. The store opens on the category kept in
/// BaseService.apiData["storeCategory"], which defaults to the diamond store. Each update polls for
/// a state linked to SCREEN_STORE.
/// </summary>
[System.Serializable]
public class StoreScreenState : GameState
{
    public override void enter(GameController p_gameController)
    {
        base.enter(p_gameController);

        // The default is filled in before the unboxing cast below, which would fail on a null
        // entry.
        if (null == BaseService.apiData["storeCategory"])
        {
            BaseService.apiData["storeCategory"] = (int)UILayer.ScreenName.DiamondStoreScreen;
        }

        UILayer ui = p_gameController.game.getUI();
        ui.wipeCurrent();
        StoreScreen screen = ui.showScreen((int)UILayer.ScreenName.StoreScreen) as StoreScreen;
        screen.setCategory((int)BaseService.apiData["storeCategory"]);

    }

    public override void update(GameController p_gameController, int p_time)
    {
        base.update(p_gameController, p_time);

        string param1 = (string)p_gameController.takeState(GameState.SCREEN_STORE);
        if (null != param1)
        {
            p_gameController.changeState(param1);
        }
    }
}
