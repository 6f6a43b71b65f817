using System.Collections;
using UnityScript.Lang;

/// <summary>
/// Fetches the player's personal info (playerInfoVo, achievementVos) into user.personalInfo, which
/// the personal info screen reads when built; then goes to the state linked to GET_PERSONAL_INFO. A
/// failed call leaves an empty table, so the screen shows only its layout.
/// </summary>
[System.Serializable]
public class GetPersonalInfoState : GameAPIState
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
		ServiceLayer.getService().getPersonalInfo(data, new ApiCallback<string>(onCallFinish));
	}

	public override void update(GameController p_gameController, int p_time)
	{
		if (!m_finished)
		{
			base.update(p_gameController, p_time);
			return;
		}
		finishCall(p_gameController, GameState.GET_PERSONAL_INFO);
	}

	private void onCallFinish(string p_string)
	{
		Hashtable result = MiniJSON.MiniJSON.jsonDecode(p_string) as Hashtable;
		Hashtable jsonResponse = result["jsonResponse"] as Hashtable;
		Hashtable response = jsonResponse["response"] as Hashtable;
		int statusCode = UnityBuiltins.parseInt(jsonResponse["statusCode"].ToString());
		m_game.user.personalInfo = (statusCode == ServiceLayer.SERVER_SUCCESS && null != response) ? response : new Hashtable();
		m_finished = true;
	}
}
