using System.Collections;
using Boo.Lang.Runtime;
using MiniJSON;
using UnityScript.Lang;

/// <summary>
/// Fetches the player's assistant lists (achievements, activities, VIP) after login, then goes to
/// the state linked to GET_ACTIVITY.
/// </summary>
[System.Serializable]
public class GetActivityState : GameState
{
	static int LOADING_WEIGHT = 1;
	static int LOADING_START = 3;

	private Game m_game;
	private bool m_finished;

	public override void enter(GameController p_gameController)
	{
		base.enter(p_gameController);
		m_game = p_gameController.game;
		m_finished = false;

		Hashtable data = new Hashtable();
		data["userId"] = m_game.user.userId;
		ServiceLayer.getService().getActivitys(data, new ApiCallback<string>(onCallFinish));
	}

	public override void update(GameController p_gameController, int p_time)
	{
		base.update(p_gameController, p_time);

		// Moves on once the reply is in, whatever its status.
		if (m_finished)
		{
			p_gameController.game.loading = LOADING_WEIGHT + LOADING_START;
			string next = p_gameController.takeState(GameState.GET_ACTIVITY);
			if (null != next)
				p_gameController.changeState(next);
		}
	}

	private void onCallFinish(string p_string)
	{
		Hashtable result = MiniJSON.MiniJSON.jsonDecode(p_string) as Hashtable;
		Hashtable jsonResponse = result["jsonResponse"] as Hashtable;
		int statusCode = UnityBuiltins.parseInt(jsonResponse["statusCode"].ToString());
		if (statusCode == ServiceLayer.SERVER_SUCCESS)
			m_game.user.assistant.assignVo(jsonResponse["response"] as Hashtable);
		m_finished = true;
	}
}
