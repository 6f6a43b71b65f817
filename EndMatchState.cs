/*
 * Reports the end of a league match and routes to the match reward screen. enter clears the deck's
 * new-card marks and the welcome and box rewards, then sends endLeagueMatch with
 * BaseService.apiData and logs an analytics event. Any exception there goes straight to
 * GOTO_MATCHREWARD. confirmEnd stores a successful reply on the match before routing to rewards.
 * Otherwise it shows an error popup whose button sends GOTO_PREV_FROM_MATCH.
 */
using System.Collections;

[System.Serializable]
public class EndMatchState : GameAPIState
{
    private Game m_game;

    public EndMatchState()
    {
    }

    public override void enter(GameController p_gameController)
    {
        try
        {
            base.enter(p_gameController);
           
            m_game = p_gameController.game;

            ((User)m_game.user).deck.newCards.Clear();
            Hashtable parameters = BaseService.apiData;
            Hashtable matchState = parameters["matchState"] as Hashtable;
            ServiceLayer.getService().endLeagueMatch(parameters, new ApiCallback<string>(confirmEnd));
            // Set after base.enter, so the loading screen appears on the first update with
            // positive elapsed time.
            m_waitTime = 0;
            ((User)m_game.user).welcomeRewards = null;
            ((User)m_game.user).boxRewards = null;
            AeAgent._onEvent("match", "Season", "", "");
        }
        catch(System.Exception)
        {
            // Falls back to the reward state even though no reply has been stored on the match.
            m_game.handleMessage(0, GameState.GOTO_MATCHREWARD);
        }
    }

    public override void update(GameController p_gameController, int p_time)
    {
        base.update(p_gameController, p_time);
    }

    public override void exit(GameController p_gameController)
    {
        base.exit(p_gameController);
    }
    
    private void confirmEnd(string jsonCode)
    {
    	Hashtable jsonObj = MiniJSON.MiniJSON.jsonDecode(jsonCode) as Hashtable;
    	Hashtable jsonResponse = jsonObj["jsonResponse"] as Hashtable;
    	Hashtable response = jsonResponse["response"] as Hashtable;
    	int status = int.Parse(jsonResponse["statusCode"].ToString());
    	
        if(status == ServiceLayer.SERVER_SUCCESS)
        {
            m_game.getMatch().endMatchVo = response;
            m_game.handleMessage(0, GameState.GOTO_MATCHREWARD);
        }
        else
        {
            ErrorPopup2 warn = m_game.getUI().showScreenOver(UIScreenFactory.ERROR_POPUP) as ErrorPopup2;
            warn.setContent(Localization.getString("TXT_LABEL_ENDMATCHERROR"));
            warn.addCallback(new ApiCallback<UIButton>(gotoPrev));
        }
    }
    
    private void gotoPrev(UIButton p_button)
    {
        m_game.handleMessage(0, GameState.GOTO_PREV_FROM_MATCH);
    }
}
