using System.Collections;
using UnityScript.Lang;

/// <summary>
/// Fetches the player's messages and draws them on the message screen; then goes to the state
/// linked to GET_MESSAGE, or stays with the screen running.
/// </summary>
[System.Serializable]
public class GetMessageState : GameAPIState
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
		ServiceLayer.getService().getMessageList(data, new ApiCallback<string>(onCallFinish));
	}

	public override void update(GameController p_gameController, int p_time)
	{
		if (!m_finished)
		{
			base.update(p_gameController, p_time);
			return;
		}
		finishCall(p_gameController, GameState.GET_MESSAGE);
	}

	/// <summary>
	/// The reply is the list of messages (title, summary, giftRecordId, ...), newest first; a failed
	/// call draws the empty list (the placeholder).
	/// </summary>
	private void onCallFinish(string p_string)
	{
		Hashtable result = MiniJSON.MiniJSON.jsonDecode(p_string) as Hashtable;
		Hashtable jsonResponse = result["jsonResponse"] as Hashtable;
		int statusCode = UnityBuiltins.parseInt(jsonResponse["statusCode"].ToString());
		ArrayList rows = jsonResponse["response"] as ArrayList;
		Array messages = new Array();
		if (statusCode == ServiceLayer.SERVER_SUCCESS && null != rows)
		{
			messages = new Array(rows);
			// The messages are seen now, as when the message tab is clicked: no new-message mark.
			PromotionUtil.setNewMessage(false);
		}
		MessageScreen messageScreen = m_game.getUI().findScreenByName("messageScreen") as MessageScreen;
		if (null != messageScreen)
			messageScreen.renderMessagePanel(messages);
		m_finished = true;
	}
}
