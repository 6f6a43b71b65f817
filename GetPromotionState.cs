/*
 * Requests promotion data for the current user during startup, then moves to
 * INITIALIZE_GAME_STATE. Entering builds the request from the user id, the user's revision, the
 * stored message id and "-1" for modified. Update waits for the call to complete. On success the
 * reply updates PromotionUtil and the user's assistant, and sets the assistant screen's tab flag
 * if that screen exists. A revision error shows a popup whose callback quits the application.
 */
using System.Collections;
using Boo.Lang.Runtime;
using MiniJSON;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class GetPromotionState : GameState
{
	private HttpRequest m_call;
	private Game m_game;
    static int LOADING_WEIGHT = 1;
	/// <summary>
	/// Progress set on completion is 1 + 5 = 6.
	/// </summary>
	static int LOADING_START = 5;
    
    public GetPromotionState()
    {
    }
    
	/// <summary>
	/// enter overwrites m_game from the controller, so the game passed here is replaced on entry.
	/// </summary>
	public GetPromotionState(Game p_game)
	{
		m_game = p_game;
	}

	public override void enter(GameController p_gameController)
	{
        base.enter(p_gameController);
		
		m_game = p_gameController.game;
		Hashtable data = new Hashtable();
		data["userId"] = m_game.user.userId;
		
		data["modified"] = "-1";
		data["messageId"] = PromotionUtil.getPersistentMessageID ();

		data["revision"] = m_game.user.revision;
		getPromotion(data);
	}
	
    void getPromotion(Hashtable postData)
    {
        m_call = ServiceLayer.getService().getPromotion(postData, onCallFinish);
    }

    /// <summary>
    /// Sends a new request with the given data and the same callback, replacing the held call.
    /// </summary>
    public virtual void refresh(Hashtable postData)
    {
        getPromotion(postData);
    }
	
	public override void update(GameController p_gameController, int p_time)
	{
	    if (null != m_call && m_call.status == HttpRequestStatus.COMPLETE)
        {
            p_gameController.game.loading = LOADING_WEIGHT + LOADING_START;
            // The state moves on whenever the call completes, whatever status the callback saw.
            p_gameController.changeState(GameState.INITIALIZE_GAME_STATE);
        }
	}
	
	void onCallFinish(string p_string)
	{	
		Hashtable result = MiniJSON.MiniJSON.jsonDecode(p_string) as Hashtable;
		Hashtable jsonResponse = result["jsonResponse"] as Hashtable;
		Hashtable response = jsonResponse["response"] as Hashtable;
        int statusCode = UnityBuiltins.parseInt(jsonResponse["statusCode"].ToString());
		if(statusCode==ServiceLayer.SERVER_SUCCESS)
        {
            PromotionUtil.instance().update(response);
            m_game.user.assistant.setNewAssistant(response);

            //here we should set the assistant screen's tab_notify, 
	        //because there maybe has a new post from here, we should let the assistant screen know
	        AssistantScreen assistantScreen = (AssistantScreen)m_game.getUI().findScreenByName ("AssistantScreen") ;
            if(assistantScreen !=null) assistantScreen.setTabFlag();
		}else if(statusCode == ServiceLayer.SERVER_REVISION_ERROR)
        {        
			// The popup is shown over the current screen and cast to ErrorPopup2 so content and a
			// callback can be set.
			ErrorPopup2 errorPopup = m_game.getUI().showScreenOver(LayerConstant.ERROR_POPUP2) as ErrorPopup2; 
            errorPopup.setContent(Localization.getString("TXT_LABEL_REVISIONERROR"));
			errorPopup.addCallback(new ApiCallback(quit));
		}
	}
    private void quit(){
        Application.Quit();
    }

}
