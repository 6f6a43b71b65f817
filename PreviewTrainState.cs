using System.Collections;
using UnityScript.Lang;

/// <summary>
/// Asks the server what training BaseService.apiData["cardOne"] with the cards keyed in
/// ["feedCardMap"] (with ["withWish"]) would give, without training, and hands the card it would
/// become over as BaseService.apiData["previewTrainedCard"]; then goes to the state linked to
/// PREVIEW_TRIAN, or stays with the screen running. Nothing in the deck or the wallet changes.
/// </summary>
[System.Serializable]
public class PreviewTrainState : GameAPIState
{
	private Game m_game;
	private bool m_finished;

	public override void enter(GameController p_gameController)
	{
		base.enter(p_gameController);
		m_game = p_gameController.game;
		m_finished = false;

		Hashtable parameters = BaseService.apiData;
		Hashtable data = new Hashtable();
		data["userId"] = m_game.user.userId;
		data["cardId"] = (parameters["cardOne"] as Card).id;
		data["feedCardIds"] = TrainCardState.cardIds(parameters["feedCardMap"] as Hashtable);
		data["isBlessing"] = bool.Parse(parameters["withWish"].ToString()) ? 1 : 0;
		ServiceLayer.getService().previewTraining(data, new ApiCallback<string>(onCallFinish));
	}

	public override void update(GameController p_gameController, int p_time)
	{
		if (!m_finished)
		{
			base.update(p_gameController, p_time);
			return;
		}
		finishCall(p_gameController, GameState.PREVIEW_TRIAN);
	}

	private void onCallFinish(string p_string)
	{
		Hashtable result = MiniJSON.MiniJSON.jsonDecode(p_string) as Hashtable;
		Hashtable jsonResponse = result["jsonResponse"] as Hashtable;
		Hashtable response = jsonResponse["response"] as Hashtable;
		int statusCode = UnityBuiltins.parseInt(jsonResponse["statusCode"].ToString());
		if (statusCode == ServiceLayer.SERVER_SUCCESS && null != response["playerCardVo"])
			BaseService.apiData["previewTrainedCard"] = Deck.instantiateCard(response["playerCardVo"] as Hashtable);
		m_finished = true;
	}
}
