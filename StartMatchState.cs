using System.Collections;

/// <summary>
/// Asks the server to start the league match (it spends the energy). On success the match HUD goes
/// up and play begins; without enough energy, or on any other error, a popup leads back to where
/// the match was started from.
/// </summary>
[System.Serializable]
public class StartMatchState : GameAPIState
{
	protected Game m_game;

	public StartMatchState()
	{
	}

	public override void enter(GameController p_gameController)
	{
		base.enter(p_gameController);
		m_game = p_gameController.game;
		Match match = m_game.getMatch();
		Hashtable parameters = BaseService.apiData;
		parameters["userId"] = m_game.user.userId;
		parameters["difficult"] = (int)match.difficult;
		callServer(parameters);
	}

	protected virtual void callServer(Hashtable p_parameters)
	{
		ServiceLayer.getService().startLeagueMatch(p_parameters, new ApiCallback<string>(confirmStart));
	}

	/// <summary>
	/// The reply carries the energy left (remEnergy) and the cooldowns kept from the last match
	/// (skillCD).
	/// </summary>
	protected virtual void confirmStart(string p_json)
	{
		Hashtable json = MiniJSON.MiniJSON.jsonDecode(p_json) as Hashtable;
		Hashtable jsonResponse = json["jsonResponse"] as Hashtable;
		Hashtable response = jsonResponse["response"] as Hashtable;
		int status = int.Parse(jsonResponse["statusCode"].ToString());
		if (ServiceLayer.SERVER_SUCCESS != status)
		{
			ErrorPopup2 popup = m_game.getUI().showScreenOver(UIScreenFactory.ERROR_POPUP) as ErrorPopup2;
			popup.setContent(Localization.getString(ServiceLayer.SERVER_NO_ENERGY == status ? "TXT_LABEL_NOMOREENERGY" : "TXT_LABEL_CONNERROR"));
			popup.addCallback(new ApiCallback<UIButton>(gotoPrev));
			return;
		}
		if (null != response)
		{
			if (null != response["remEnergy"])
			{
				m_game.user.currEnergy = int.Parse(response["remEnergy"].ToString());
			}
			m_game.getMatch().setCooldowns(response["skillCD"] as Hashtable);
		}
		m_game.showMatchUI();
		m_game.handleMessage(0, GameState.IN_MATCH_STATE);
	}

	private void gotoPrev(UIButton p_button)
	{
		m_game.handleMessage(0, GameState.GOTO_PREV_FROM_MATCH);
	}
}
