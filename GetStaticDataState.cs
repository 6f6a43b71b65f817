/*
 * Fetches static game tables during startup. Entering sends the request with no post data. A
 * successful reply is passed to CardConstants and the user, and may override the energy recovery
 * setting. Update moves to GET_PROMOTION once the call completes.
 */
using System.Collections;
using Boo.Lang.Runtime;
using MiniJSON;
using UnityScript.Lang;

[System.Serializable]
public class GetStaticDataState : GameState
{
    private Game m_game;
    private HttpRequest m_call;

    public GetStaticDataState()
    {
    }
	
	static int LOADING_WEIGHT = 1;
	/// <summary>
	/// Progress set on completion is 1 + 4 = 5.
	/// </summary>
	static int LOADING_START = 4;

	public override void enter (GameController p_gameController)
	{
		base.enter(p_gameController);
		m_game = p_gameController.game;
		m_call = ServiceLayer.getService().getStaticData(null, onCallFinish);
	}
	
	public override void update (GameController p_gameController, int p_time)
	{
	
		if(null != m_call && HttpRequestStatus.COMPLETE == m_call.status)
		{
			p_gameController.game.loading = LOADING_WEIGHT + LOADING_START;
			p_gameController.changeState(GameState.GET_PROMOTION);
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
			CardConstants.instance().setTables(response);
            m_game.user.parseStatic(response);
            // energyRecover is optional; when it is absent, GameSettings.RECOVER_ENERGY keeps its
            // current value.
            if(null!= response["energyRecover"])
            {
                    int recover = UnityBuiltins.parseInt(response["energyRecover"].ToString());                    
                    GameSettings.RECOVER_ENERGY = recover;
            }  
        }			
	}
}
