using System.Collections;
using UnityScript.Lang;

/// <summary>
/// Fetches the ranking of the player's PvP group into user.myGroup and draws it on the ranking screen
/// when one is showing (from its tab); on the way to the ranking screen the screen draws it when
/// shown. Then goes to the state linked to GET_MY_GROUP, or stays with the screen running.
/// </summary>
[System.Serializable]
public class GetMyGroupState : GameAPIState
{
	private Game m_game;
	private bool m_finished;

	public override void enter(GameController p_gameController)
	{
		base.enter(p_gameController);
		m_game = p_gameController.game;
		m_finished = false;

		Hashtable data = new Hashtable();
		data["userId"] = m_game.user.userId;
		ServiceLayer.getService().getMyGroup(data, new ApiCallback<string>(onCallFinish));
	}

	public override void update(GameController p_gameController, int p_time)
	{
		if (!m_finished)
		{
			base.update(p_gameController, p_time);
			return;
		}
		finishCall(p_gameController, GameState.GET_MY_GROUP);
	}

	/// <summary>
	/// A failed call leaves no group, which the screen shows as "not in a league".
	/// </summary>
	private void onCallFinish(string p_string)
	{
		Hashtable result = MiniJSON.MiniJSON.jsonDecode(p_string) as Hashtable;
		Hashtable jsonResponse = result["jsonResponse"] as Hashtable;
		int statusCode = UnityBuiltins.parseInt(jsonResponse["statusCode"].ToString());
		MyGroup myGroup = null;
		if (statusCode == ServiceLayer.SERVER_SUCCESS)
		{
			myGroup = new MyGroup();
			myGroup.assignVo(jsonResponse["response"] as Hashtable);
		}
		m_game.user.myGroup = myGroup;
		RankingScreen rankingScreen = m_game.getUI().findScreenByName("rankingScreen") as RankingScreen;
		if (null != rankingScreen)
			rankingScreen.renderMyGroupTeam();
		m_finished = true;
	}
}
