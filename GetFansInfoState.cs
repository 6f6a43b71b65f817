using System.Collections;
using UnityScript.Lang;

/// <summary>
/// Fetches the player's PvP season fans summary (totalFans, newFans, newBlessing) into
/// FansInfoScreen.s_fansInfo, which the fans info screen reads when built; then goes to the state
/// linked to GET_FANSINFO. A failed call leaves an empty summary, so the screen keeps its layout
/// values.
/// </summary>
[System.Serializable]
public class GetFansInfoState : GameAPIState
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
		ServiceLayer.getService().getFansInfo(data, new ApiCallback<string>(onCallFinish));
	}

	public override void update(GameController p_gameController, int p_time)
	{
		if (!m_finished)
		{
			base.update(p_gameController, p_time);
			return;
		}
		finishCall(p_gameController, GameState.GET_FANSINFO);
	}

	private void onCallFinish(string p_string)
	{
		Hashtable result = MiniJSON.MiniJSON.jsonDecode(p_string) as Hashtable;
		Hashtable jsonResponse = result["jsonResponse"] as Hashtable;
		Hashtable response = jsonResponse["response"] as Hashtable;
		int statusCode = UnityBuiltins.parseInt(jsonResponse["statusCode"].ToString());
		FansInfoScreen.s_fansInfo = (statusCode == ServiceLayer.SERVER_SUCCESS && null != response) ? response : new Hashtable();
		m_finished = true;
	}
}
