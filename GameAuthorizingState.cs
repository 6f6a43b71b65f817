/*
 * Logs the player in to the game server before static data is loaded. If a 3D scene is still
 * loaded on entry, it chains unload 3D, unload assets and roster preload back into this state,
 * then leaves. Otherwise it initialises the game, and each update waits for a platform user. While
 * the platform's isCalled flag is set, it sends a login through the local account or as a guest,
 * and onFinish parses the reply into the user. A failed platform login shows an error popup whose
 * close retries authorisation. A completed call with no connection error moves to GET_ACTIVITY,
 * which is connected onward to GET_STATIC_DATA.
 */
using System;
using System.Collections;
using MiniJSON;
using UnityEngine;


[System.Serializable]
public class GameAuthorizingState : GameState
{
	/// <summary>
	/// Has no initializer, so it is 0, and the progress set on success is 3 + 0 = 3.
	/// </summary>
	static int LOADING_START;
    static int LOADING_WEIGHT = 3;
	
	Game m_game;
    bool m_error;
	/// <summary>
	/// Set true by the constructor and set false only when onFinish sees a success status; update
	/// will not hand off while it is true.
	/// </summary>
	bool m_connError;

    /// <summary>
    /// Pending login request; onFinish clears it on an empty reply or a non-success status, so the
    /// completion check in update cannot fire.
    /// </summary>
    HttpRequest m_call;

    UserV2 m_user;
    BasePlatform m_platform;

    public GameAuthorizingState()
    {
        m_connError = true;
    }
    
	public override void enter(GameController p_gameController)
	{
        base.enter(p_gameController);
		m_call = null;
		Game game = p_gameController.game;
		// The unload chain ends at GAME_AUTHORIZING_STATE, so this state is entered again after
		// the scene and assets are released and the roster is preloaded.
		if(game.getRoot3D() != null && game.getRoot3D().isLoaded())
		{
			p_gameController.connectState(GameState.UNLOAD3D_STATE, GameState.UNLOADASSETS_STATE);
			p_gameController.connectState(GameState.UNLOADASSETS_STATE, GameState.PRELOAD_ROSTER_STATE);
			p_gameController.connectState(GameState.PRELOAD_ROSTER_STATE, GameState.GAME_AUTHORIZING_STATE);
			
			p_gameController.changeState(GameState.UNLOAD3D_STATE);
			return;
		}

		// Runs only on the path with no loaded scene, before the user and platform references used
		// by update and the login methods are cached.
		game.init ();
		m_user = game.user;
        m_platform = game.platform;
		m_game = game;
		m_error = false;
	}

    public virtual void loginError(string p_error)
    {
		Debug.Log(p_error);
        // update reads isCalled and starts a login attempt when it is set.
        m_platform.isCalled = true;
		m_error = true;
    }

    public override void update(GameController p_gameController, int p_time)
    {
		// Nothing happens until the platform has produced a user.
		if(null == m_platform.platformUser)
			return;

        // Guests post straight to the app server. Other users go through the platform's local
        // account login, which is given loginLocalServer as the success callback and loginError as
        // the failure callback.
        if (m_platform.isCalled)
        {
            if (!m_platform.platformUser.isGuest)
                loginWithLocalAccount();
            else
                loginAppServerAsGuest();
        }

        // The platform flag is cleared after it is copied to the game, so each social error is
        // passed on once.
        if (m_platform.socialError)
        {
            m_game.socialError = true;
            m_platform.socialError = false;
        }

		base.update(p_gameController, p_time);
		
		if(m_error)
		{
			// The flag is cleared before the popup is built, so one error produces one popup.
			m_error = false;
			
			string title = null;
			string content = null;
			ErrorPopup errPopup = null;
			
			title = Localization.getString("TXT_TITLE_ERROR");
			content = Localization.getString("TXT_ERROR_NOCONNECTION");
				
			errPopup = new ErrorPopup(m_game, title, content, true);
			m_game.getUI().errorLayer.addElement(errPopup);
			errPopup.addCloseFunction(new ApiCallback(retry));
		}

        // Needs onFinish to have seen a success status and the request to still be held, since
        // onFinish drops it on failure.
        if (!m_connError && null != m_call && m_call.status == HttpRequestStatus.COMPLETE)
        {
            p_gameController.game.loading = LOADING_WEIGHT + LOADING_START;
            p_gameController.connectState(GameState.GET_ACTIVITY, GameState.GET_STATIC_DATA);
            p_gameController.changeState(GameState.GET_ACTIVITY);
        }
	}

    private void retry()
    {
        // Re-runs platform initialisation and authorisation with the same success and failure
        // callbacks as the local account path.
        m_platform.initialAndAuthorize(loginLocalServer, loginError);
    }
    
    public virtual void loginAppServerAsGuest()
    {
        // As loginLocalServer does, so the account screen knows the player is a guest.
        m_user.isGuest = m_platform.platformUser.isGuest;
        Hashtable postData = new Hashtable();
        postData["facebookId"] = m_platform.platformUser.uid;
        postData["facebookName"] = m_platform.platformUser.nickname; //string name
        postData["thumbnailUrl"] = "http://static.example/ow_static/themes/portal2/images/no-avatar-big.png";
        postData["gameVersion"] = Environment.getVersion();
        postData["channel"] = Environment.getChannel();
        postData["deviceType"] = Environment.getDeviceType();
        postData["isGuest"] = (true == m_platform.platformUser.isGuest ? 1 : 0);
        // Clearing isCalled stops update from sending another guest login on every frame while
        // this one is pending.
        m_platform.isCalled = false;
        m_call = ServiceLayer.getService().login(postData, onFinish);
    }

    public virtual void loginWithLocalAccount()
    {
        m_platform.loginWithLocalAccount(loginLocalServer, loginError);
    }
       
    /// <summary>
    /// Copies the platform identity into the user before posting it, so both login paths send the
    /// same set of fields.
    /// </summary>
    public virtual void loginLocalServer(PlatformUser currentUser)
    {
        m_user.socialId = currentUser.uid;
        m_user.socialName = currentUser.nickname;
        m_user.socialThumbnailUrl = currentUser.thumbnailUrl;
        m_user.isGuest = currentUser.isGuest;
        Debug.Log("Platform UserId and Nickname: " + m_user.socialId + " : " + m_user.socialName);
        Hashtable postData = new Hashtable();

        postData["facebookId"] = m_user.socialId;
        postData["facebookName"] = m_user.socialName; //string name
        postData["thumbnailUrl"] = m_user.socialThumbnailUrl;  //string url
        postData["isGuest"] = (true == m_user.isGuest ? 1 : 0);
        postData["gameVersion"] = Environment.getVersion();
        postData["channel"] = Environment.getChannel();
        postData["deviceType"] = Environment.getDeviceType();
        m_call = ServiceLayer.getService().login(postData, onFinish);
    }
    
	/// <summary>
	/// An empty reply flags a connection error. A status other than SERVER_SUCCESS flags a database
	/// timeout. Both drop the request. On success, m_connError is cleared and the response is
	/// assigned into the user.
	/// </summary>
	void onFinish(string jsonCode)
	{	
		Debug.Log(jsonCode);
		Hashtable result = MiniJSON.MiniJSON.jsonDecode(jsonCode) as Hashtable;
		if(jsonCode == null || jsonCode == string.Empty)
		{
			m_game.connError = true;
			m_call = null;
		}
		else
		{
			Hashtable jsonResponse = result["jsonResponse"] as Hashtable;
			int statusCode = Convert.ToInt32(jsonResponse["statusCode"]);
			if((ServiceLayer.SERVER_SUCCESS != statusCode))
			{
				m_game.dbTimeout = true;
				m_call = null;
			}
			else
			{
				Hashtable response = jsonResponse["response"] as Hashtable;
				m_connError = false;
				m_user.assignVo(response);
			}
		}
	}
	
	/// <summary>
	/// Copies teamLv from lvInfoVo into its teamLvUpReward table, then stores that table as the
	/// user's lvlUpRewards. Nothing is stored when either table is absent.
	/// </summary>
	void parsePreLvlUp(Hashtable p_hash){
		if(null != p_hash["lvInfoVo"])
		{
			Hashtable lvlInfoVo = p_hash["lvInfoVo"] as Hashtable;
			Hashtable lvlUpReward = lvlInfoVo["teamLvUpReward"] as Hashtable;
			if(null != lvlUpReward)
			{
				lvlUpReward["teamLv"] = lvlInfoVo["teamLv"];
				m_game.user.lvlUpRewards = lvlUpReward;
			}
		}
	}
    

    /// <summary>
    /// Only the user and the call are released; the platform and game references stay set.
    /// </summary>
    public override void exit(GameController p_gameController)
    {
        base.exit(p_gameController);
        m_user = null;
        m_call = null;
    }
}
