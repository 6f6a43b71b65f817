/*
 * Reports the end of a PvP match and routes to the reward screen. enter clears the new-card marks
 * and sends endPvp with BaseService.apiData, falling back to GOTO_MATCHREWARD on any exception.
 * confirmEnd treats every status except -1 as an answer, storing the reply on the match and
 * routing on. A status of -1 instead raises a connection error popup. Either way the revenge match
 * id is cleared.
 */
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class EndPVPState : GameAPIState
{
    private Game m_game;
    private int m_status;
    private Array m_cards;
    private bool m_isForfeit;

    public EndPVPState()
    {
    }

    public override void enter(GameController p_gameController)
    {
        try
        {
            base.enter(p_gameController);
           
            m_game = p_gameController.game;
            ((User)m_game.user).deck.newCards.Clear();
            // Placeholder status; update disposes the loading screen only after the reply sets
            // SERVER_SUCCESS.
            m_status = 999999;

            Hashtable parameters = BaseService.apiData;
            ServiceLayer.getService().endPvp(parameters, new ApiCallback<string>(confirmEnd));
            AeAgent._onEvent("match", "PVP", "", "");
        }
        catch(System.Exception)
        {
            m_game.handleMessage(0, GameState.GOTO_MATCHREWARD);
        }
    }

    public override void update(GameController p_gameController, int p_time)
    {
        base.update(p_gameController, p_time);

        if(m_status == ServiceLayer.SERVER_SUCCESS)
        {
            if (m_loadScreen != null) m_loadScreen.dispose();
        }
    }

    public override void exit(GameController p_gameController)
    {
        base.exit(p_gameController);

        if(m_cards != null)
        {
            m_cards.Clear();
        }

        m_cards = null;
    }

    private void confirmEnd(string jsonCode)
    {
    	Hashtable jsonObj = MiniJSON.MiniJSON.jsonDecode(jsonCode) as Hashtable;
    	Hashtable jsonResponse = jsonObj["jsonResponse"] as Hashtable;
    	Hashtable response = jsonResponse["response"] as Hashtable;
    	int status = int.Parse(jsonResponse["statusCode"].ToString());
    	
    	m_status = status;
        // Any status other than -1, error codes included, goes on to the rewards with whatever
        // response came back.
        if(m_status != -1)
        {
            m_game.getMatch().endMatchVo = response;
            m_game.handleMessage(0, GameState.GOTO_MATCHREWARD);
        }
        else
        {
        	ErrorPopup errorPopup = new ErrorPopup(m_game, Localization.getString("TXT_LABEL_ERROR"), Localization.getString("TXT_LABEL_CONNERROR"), true);
        	errorPopup.setButtonText(Localization.getString("TXT_LABEL_CLOSE"));
        	
        	m_game.getUI().errorLayer.addElement(errorPopup);
        	
        	if(m_loadScreen != null) m_loadScreen.dispose();
        }
        
        m_game.user.revengeMatchId = null;
    }
}
