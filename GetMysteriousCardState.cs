using System.Collections;
using UnityScript.Lang;

/// <summary>
/// Fetches how many mysterious cards the player holds ("totalMysteriousCards") into
/// CardAppraiseScreen.s_mysteriousCardInfo, which the appraise screen shows and checks ("0" blocks an
/// open); then goes to the state linked to GET_MYSTERIOUSCARD.
/// </summary>
[System.Serializable]
public class GetMysteriousCardState : GameAPIState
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
		ServiceLayer.getService().getMysteriousCards(data, new ApiCallback<string>(onCallFinish));
	}

	public override void update(GameController p_gameController, int p_time)
	{
		if (!m_finished)
		{
			base.update(p_gameController, p_time);
			return;
		}
		finishCall(p_gameController, GameState.GET_MYSTERIOUSCARD);
	}

	/// <summary>
	/// A failed call counts as no card.
	/// </summary>
	private void onCallFinish(string p_string)
	{
		Hashtable result = MiniJSON.MiniJSON.jsonDecode(p_string) as Hashtable;
		Hashtable jsonResponse = result["jsonResponse"] as Hashtable;
		Hashtable response = jsonResponse["response"] as Hashtable;
		int statusCode = UnityBuiltins.parseInt(jsonResponse["statusCode"].ToString());
		CardAppraiseScreen.s_mysteriousCardInfo = "0";
		if (statusCode == ServiceLayer.SERVER_SUCCESS && null != response["totalMysteriousCards"])
			CardAppraiseScreen.s_mysteriousCardInfo = response["totalMysteriousCards"].ToString();
		m_finished = true;
	}
}
