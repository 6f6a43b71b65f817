using System.Collections;
using UnityScript.Lang;

/// <summary>
/// Fetches the PvP battle reports of one kind, BaseService.apiData["battleReportType"]
/// (MessageScreen.BATTLE_TYPE_OFFENSE or BATTLE_TYPE_DEFENSE, offense when unset), and draws them on
/// the message screen; then goes to the state linked to GET_BATTLE_REPORT, or stays with the screen
/// running.
/// </summary>
[System.Serializable]
public class GetBattleReportState : GameAPIState
{
	private Game m_game;
	private bool m_finished;

	public override void enter(GameController p_gameController)
	{
		base.enter(p_gameController);
		m_game = p_gameController.game;
		m_finished = false;

		object type = BaseService.apiData["battleReportType"];
		Hashtable data = new Hashtable();
		data["userId"] = m_game.user.userId;
		data["type"] = null != type ? type : MessageScreen.BATTLE_TYPE_OFFENSE;
		ServiceLayer.getService().getBattleReportList(data, new ApiCallback<string>(onCallFinish));
	}

	public override void update(GameController p_gameController, int p_time)
	{
		if (!m_finished)
		{
			base.update(p_gameController, p_time);
			return;
		}
		finishCall(p_gameController, GameState.GET_BATTLE_REPORT);
	}

	/// <summary>
	/// The reply is the list of reports, newest first; a failed call draws the empty list (the
	/// placeholder).
	/// </summary>
	private void onCallFinish(string p_string)
	{
		Hashtable result = MiniJSON.MiniJSON.jsonDecode(p_string) as Hashtable;
		Hashtable jsonResponse = result["jsonResponse"] as Hashtable;
		int statusCode = UnityBuiltins.parseInt(jsonResponse["statusCode"].ToString());
		ArrayList rows = jsonResponse["response"] as ArrayList;
		Array reports = new Array();
		if (statusCode == ServiceLayer.SERVER_SUCCESS && null != rows)
			reports = new Array(rows);
		MessageScreen messageScreen = m_game.getUI().findScreenByName("messageScreen") as MessageScreen;
		if (null != messageScreen)
			messageScreen.renderBattleReportPanel(reports);
		m_finished = true;
	}
}
