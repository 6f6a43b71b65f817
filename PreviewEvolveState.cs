using System.Collections;
using UnityScript.Lang;

/// <summary>
/// Asks the server what evolving BaseService.apiData["cardOne"] with ["cardTwo"] would give, without
/// evolving, and hands the card it would become to the evolve screen as
/// BaseService.apiData["previewEvolvedCard"]; then goes to the state linked to PREVIEW_EVOLVE, or
/// stays with the screen running. Nothing in the deck or the wallet changes.
/// </summary>
[System.Serializable]
public class PreviewEvolveState : GameAPIState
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
		data["cardOneId"] = (BaseService.apiData["cardOne"] as Card).id;
		data["cardTwoId"] = (BaseService.apiData["cardTwo"] as Card).id;
		ServiceLayer.getService().previewEvolveCard(data, new ApiCallback<string>(onCallFinish));
	}

	public override void update(GameController p_gameController, int p_time)
	{
		if (!m_finished)
		{
			base.update(p_gameController, p_time);
			return;
		}
		finishCall(p_gameController, GameState.PREVIEW_EVOLVE);
	}

	/// <summary>
	/// The reply carries the card as playerCardVo or gearCardVo, as the evolve reply does.
	/// </summary>
	private void onCallFinish(string p_string)
	{
		Hashtable result = MiniJSON.MiniJSON.jsonDecode(p_string) as Hashtable;
		Hashtable jsonResponse = result["jsonResponse"] as Hashtable;
		Hashtable response = jsonResponse["response"] as Hashtable;
		int statusCode = UnityBuiltins.parseInt(jsonResponse["statusCode"].ToString());
		if (statusCode == ServiceLayer.SERVER_SUCCESS)
		{
			Card card = null;
			if (null != response["playerCardVo"])
				card = Deck.instantiateCard(response["playerCardVo"] as Hashtable);
			if (null != response["gearCardVo"])
				card = Deck.instantiateCard(response["gearCardVo"] as Hashtable);
			BaseService.apiData["previewEvolvedCard"] = card;
		}
		m_finished = true;
	}
}
