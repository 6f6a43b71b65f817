using System.Collections;
using Boo.Lang.Runtime;
using MiniJSON;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

/// <summary>
/// Claims a gift (BaseService.apiData: userId, giftRecordId) and puts what the server gave into the
/// player's deck and wallet, then goes to the state linked to PICK_ITEM.
/// </summary>
[System.Serializable]
public class PickItemState : GameAPIState
{
	private Game m_game;
	private bool m_finished;

	public override void enter(GameController p_gameController)
	{
		base.enter(p_gameController);
		m_game = p_gameController.game;
		m_finished = false;
		m_preventClick = true;
		ServiceLayer.getService().pickItem(BaseService.apiData, new ApiCallback<string>(onCallFinish));
	}

	public override void update(GameController p_gameController, int p_time)
	{
		// The base update (which opens the loading screen) runs only while the call is out.
		if (!m_finished)
		{
			base.update(p_gameController, p_time);
			return;
		}
		finishCall(p_gameController, GameState.PICK_ITEM);
	}

	private void onCallFinish(string p_string)
	{
		Hashtable result = MiniJSON.MiniJSON.jsonDecode(p_string) as Hashtable;
		Hashtable jsonResponse = result["jsonResponse"] as Hashtable;
		int statusCode = UnityBuiltins.parseInt(jsonResponse["statusCode"].ToString());
		if (statusCode == ServiceLayer.SERVER_SUCCESS)
		{
			Hashtable response = jsonResponse["response"] as Hashtable;
			UserV2 user = m_game.user;
			Deck deck = user.deck;

			Array cards = ((Array)(response["gearCardVos"] as ArrayList).ToArray()).Concat((Array)(response["playerCardVos"] as ArrayList).ToArray());
			for (int i = 0; i < cards.length; i++)
			{
				Card card = deck.addCard(cards[i] as Hashtable);
				deck.newCards[card.id] = card.id;
			}
			// Extra deck space comes as an amount to add; coins, diamonds and boosts as new totals.
			deck.size += UnityBuiltins.parseInt(response["totalDeckSpace"].ToString());
			user.wallet.addIGC(UnityBuiltins.parseInt(response["coin"].ToString()) - user.wallet.igc);
			user.wallet.sumIGC();
			user.wallet.addDiamond(UnityBuiltins.parseInt(response["diamond"].ToString()) - user.wallet.diamond);
			user.boosts = UnityBuiltins.parseInt(response["remainBoosts"].ToString());
		}
		m_finished = true;
	}
}
