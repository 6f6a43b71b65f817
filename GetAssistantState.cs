using System.Collections;
using UnityScript.Lang;

/// <summary>
/// Fetches the assistant lists (achievements, activities, VIP) into user.assistant before the
/// assistant screen is shown; then goes to the state linked to GET_ASSISTANT. A failed call keeps the
/// lists loaded at login.
/// </summary>
[System.Serializable]
public class GetAssistantState : GameAPIState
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
		ServiceLayer.getService().getActivitys(data, new ApiCallback<string>(onCallFinish));
	}

	public override void update(GameController p_gameController, int p_time)
	{
		if (!m_finished)
		{
			base.update(p_gameController, p_time);
			return;
		}
		finishCall(p_gameController, GameState.GET_ASSISTANT);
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
