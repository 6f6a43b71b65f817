using System.Collections;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Trains the player card BaseService.apiData["cardOne"] with the cards keyed in ["feedCardMap"],
/// doubling the experience with a wish when ["withWish"] is true. On success the coins the server
/// charged ("cost") leave the wallet, the wishes left ("blessing") are stored, the fed cards leave the
/// deck and the trained card ("playerCardVo") replaces the old one; the training animation plays
/// over the screen and the trained card goes to the train screen as
/// BaseService.apiData["trainedCard"]. Then the state linked to TRAIN_CARD follows, or it stays with
/// the screen running.
/// </summary>
[System.Serializable]
public class TrainCardState : GameAPIState
{
	private Game m_game;
	private bool m_finished;
	private int m_status;
	private Card m_card;
	private Array m_feedCards;

	public override void enter(GameController p_gameController)
	{
		base.enter(p_gameController);
		m_game = p_gameController.game;
		m_finished = false;

		Hashtable parameters = BaseService.apiData;
		Hashtable feedCardMap = parameters["feedCardMap"] as Hashtable;
		m_card = parameters["cardOne"] as Card;
		m_feedCards = new Array(feedCardMap.Keys);

		Hashtable data = new Hashtable();
		data["userId"] = m_game.user.userId;
		data["cardId"] = m_card.id;
		data["feedCardIds"] = cardIds(feedCardMap);
		data["isBlessing"] = bool.Parse(parameters["withWish"].ToString()) ? 1 : 0;
		ServiceLayer.getService().trainPlayer(data, new ApiCallback<string>(onCallFinish));
	}

	public override void update(GameController p_gameController, int p_time)
	{
		if (!m_finished)
		{
			base.update(p_gameController, p_time);
			return;
		}
		hideLoadScreen();
		if (m_status == ServiceLayer.SERVER_CARD_USED)
		{
			m_finished = false;
			p_gameController.changeState(GameState.REFRESH_DECK, true);
			return;
		}
		string next = p_gameController.takeState(GameState.TRAIN_CARD);
		if (null != next)
			p_gameController.changeState(next);
	}

	public override void exit(GameController p_gameController)
	{
		base.exit(p_gameController);
		m_card = null;
		m_feedCards = null;
	}

	/// <summary>
	/// The ids of the cards keyed in p_cardMap, comma separated: cards 3 and 7 give "3,7".
	/// </summary>
	public static string cardIds(Hashtable p_cardMap)
	{
		string ids = string.Empty;
		foreach (object key in p_cardMap.Keys)
		{
			ids += (ids.Length > 0 ? "," : string.Empty) + (key as Card).id;
		}
		return ids;
	}

	private void onCallFinish(string p_string)
	{
		Hashtable result = MiniJSON.MiniJSON.jsonDecode(p_string) as Hashtable;
		Hashtable jsonResponse = result["jsonResponse"] as Hashtable;
		Hashtable response = jsonResponse["response"] as Hashtable;
		m_status = UnityBuiltins.parseInt(jsonResponse["statusCode"].ToString());
		m_finished = true;

		if (m_status != ServiceLayer.SERVER_SUCCESS)
		{
			if (m_status != ServiceLayer.SERVER_CARD_USED)
			{
				ErrorPopup2 warn = m_game.getUI().showScreenOver(UIScreenFactory.ERROR_POPUP) as ErrorPopup2;
				warn.setContent(Localization.getString("TXT_LABEL_TRAINFIALD"));
			}
			return;
		}

		Wallet wallet = m_game.user.wallet;
		if (null != response["cost"])
		{
			// Abs makes sure the cost is subtracted whatever sign the server sends.
			wallet.addIGC(-Mathf.Abs(int.Parse(response["cost"].ToString())));
			wallet.sumIGC();
		}
		if (null != response["blessing"])
			m_game.user.wish = int.Parse(response["blessing"].ToString());

		Deck deck = m_game.user.deck;
		for (int i = 0; i < m_feedCards.length; i++)
		{
			deck.removeCard(m_feedCards[i] as Card);
		}
		Card trained = Deck.instantiateCard(response["playerCardVo"] as Hashtable);
		deck.replaceCard(trained);
		m_game.user.refreshRating();

		TrainCardAnimation animation = m_game.getUI().showScreenOver(UIScreenFactory.TRAIN_CINEMATIC_WINDOW) as TrainCardAnimation;
		animation.assignMainCard(trained as PlayerCard, m_card as PlayerCard);
		animation.assignTrainingCards(m_feedCards);

		BaseService.apiData.Clear();
		BaseService.apiData["trainedCard"] = trained;
	}
}
