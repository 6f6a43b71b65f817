/*
 * A card evolution screen: the player picks a main card and a feed card, can spend a wish, and
 * asks the game to evolve the pair. Requests go out by writing keys into the shared
 * BaseService.apiData table and calling m_game.handleMessage. Replies come back through the same
 * table, and update reads them on each call. update checks for "cards", "isSuccess",
 * "previewEvolvedCard" and "choseCard" in that order and sends each to its handler. The main card
 * list is fetched once (GET_ALLCARD) before the first chooser opens. Choosing a main card builds
 * m_feedCards and auto-selects the first feed card, which asks the server for a preview of the
 * evolved card.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class EvolvePlayerScreenV2 : UIEADBarWindow
{
	/// <summary>
	/// Starts true. While it stays true, choosing the main card requests all cards instead of
	/// opening the chooser. update sets it to false when a "cards" reply arrives.
	/// </summary>
	protected bool m_needRefresh;

	/// <summary>
	/// The coin price of evolving the chosen main card, copied from its evolveCost. onClickEvolve
	/// compares it against wallet.igc.
	/// </summary>
	protected int m_moneyCost;

	/// <summary>
	/// The preview of the evolved card shown in the third slot. flipCard3 and showStatDeck3 use it
	/// before m_evolvedCard.
	/// </summary>
	protected Card m_previewEvolvedCard;

	protected Card m_evolvedCard;

	/// <summary>
	/// Maps each player card to whether its attribute panel is showing. It is cleared whenever a
	/// new main card is chosen.
	/// </summary>
	protected Hashtable m_flipped;

	/// <summary>
	/// Feed card candidates for the chosen main card. chooseFirstCardFinished rebuilds it from the
	/// reserve deck only.
	/// </summary>
	protected UnityScript.Lang.Array m_feedCards;

	protected Card m_selectSecondCard;

	protected Card m_selectCard;

	/// <summary>
	/// Blocks repeat clicks while the card list request is pending. popupChooseFirstCard sets it
	/// back to true.
	/// </summary>
	protected bool m_canClickFirst;

	protected bool m_withWish;

	protected UIButton m_evolveBtn;

	protected UIButton m_firstCardBtn;

	protected UICard m_firstCard;

	protected UIButton m_secondCardBtn;

	protected UICard m_secondCard;

	protected UIButton m_thirdCardBtn;

	protected UICard m_thirdCard;

	protected UIButton m_wishBtn;

	protected UIImage m_checkBoxYes;

	protected UILabel m_moneyLabel;

	public EvolvePlayerScreenV2(Game p_game)
		: base(p_game)
	{
		// Set to true so the first click on the main card slot fetches the card list.
		m_needRefresh = true;
		m_flipped = new Hashtable();
		m_feedCards = new UnityScript.Lang.Array();
		m_canClickFirst = true;
		parseFile("UIData/EvolvePlayerScreenV2");
		name = "EvolvePlayerScreenV2";
		// _setupLocal looks up views by name with getView, so it runs after parseFile has loaded
		// the layout.
		_setupLocal();
	}

	private void _setupLocal()
	{
		m_coins = new CoinCount(getView("coins") as UILabel);
		m_diamonds = new CoinCount(getView("diamonds") as UILabel);
		addElement(m_coins);
		addElement(m_diamonds);
		m_moneyLabel = getView("moneyLabel") as UILabel;
		m_evolveBtn = getView("evolveBtn") as UIButton;
		m_firstCardBtn = getView("firstCardBtn") as UIButton;
		m_secondCardBtn = getView("secondCardBtn") as UIButton;
		m_thirdCardBtn = getView("thirdCardBtn") as UIButton;
		m_firstCard = getView("firstCard") as UICard;
		m_secondCard = getView("secondCard") as UICard;
		m_thirdCard = getView("thirdCard") as UICard;
		m_checkBoxYes = getView("checkBoxYes") as UIImage;
		m_wishBtn = getView("wishBtn") as UIButton;
		// The wish checkbox starts ticked only when the user has at least one wish.
		if (m_game.user.wish > 0)
		{
			m_withWish = true;
		}
		m_checkBoxYes.visible = m_withWish;
		m_evolveBtn.addClickCallback(onClickEvolve);
		m_firstCardBtn.addClickCallback(chooseFirstCard);
		m_secondCardBtn.addClickCallback(chooseSecondCard);
		m_firstCard.addClickCallback(chooseFirstCard);
		// A swipe flips the card. midFlip is set to showStatDeck, which toggles the player's
		// attribute panel.
		m_firstCard.addSwipeCallback(flipCard);
		m_firstCard.midFlip = showStatDeck;
		m_secondCard.addClickCallback(chooseSecondCard);
		m_wishBtn.addClickCallback(clickWish);
		m_thirdCard.addSwipeCallback(flipCard3);
		m_thirdCard.midFlip = showStatDeck3;
		m_moneyCost = 0;
		Wallet wallet = m_game.user.wallet;
		if (!RuntimeServices.EqualityOperator(null, m_diamonds))
		{
			m_diamonds.value = wallet.diamond;
			m_diamonds.tickToValue(wallet.diamond);
		}
		if (!RuntimeServices.EqualityOperator(null, m_coins))
		{
			m_coins.value = wallet.igc;
		}
		// Returning from this screen goes to card control and disposes this screen.
		addReturnCallback(toCardContorl);
	}

	private void onClickEvolve(UIButton p_button)
	{
		// A main card is required before anything is sent. The second card is not checked here.
		if (RuntimeServices.EqualityOperator(null, m_selectCard))
		{
			InfoPopup infoPopup = m_game.getUI().showScreenOver(UIScreenFactory.NOTICE_POPUP) as InfoPopup;
			infoPopup.showIcon(false);
			infoPopup.setContent(Localization.getString("TXT_CARD_CHOOSEMAINCARD"));
			return;
		}
		Wallet wallet = m_game.user.wallet;
		// Stops the request when the wallet holds fewer coins than the main card's evolveCost.
		if (wallet.igc < m_moneyCost)
		{
			InfoPopup infoPopup2 = m_game.getUI().showScreenOver(UIScreenFactory.NOTICE_POPUP) as InfoPopup;
			infoPopup2.showIcon(false);
			infoPopup2.setContent(Localization.getString("TXT_ERROR_NOCOINS"));
			return;
		}
		Hashtable apiData = BaseService.apiData;
		// Clearing first means the request carries only these three keys and not leftovers from
		// earlier replies.
		apiData.Clear();
		apiData["cardOne"] = m_selectCard;
		apiData["cardTwo"] = m_selectSecondCard;
		apiData["withWish"] = m_withWish;
		// The result arrives later as apiData["isSuccess"], which update passes to evolveFinished.
		m_game.handleMessage(0, GameState.EVOLVE_CARDS);
	}

	private void chooseFirstCard(UIButton p_button)
	{
		if (m_canClickFirst)
		{
			m_canClickFirst = false;
			// The first click triggers a GET_ALLCARD request. update then sees "cards" and calls
			// popupChooseFirstCard, which re-enables the click.
			if (m_needRefresh)
			{
				m_game.handleMessage(0, GameState.GET_ALLCARD);
			}
			else
			{
				popupChooseFirstCard();
			}
		}
	}

	private void chooseSecondCard(UIButton p_button)
	{
		if (RuntimeServices.EqualityOperator(null, m_selectCard))
		{
			InfoPopup infoPopup = m_game.getUI().showScreenOver(UIScreenFactory.NOTICE_POPUP) as InfoPopup;
			infoPopup.showIcon(false);
			infoPopup.setContent(Localization.getString("TXT_CARD_CHOOSEMAINCARD"));
		}
		else
		{
			popupChooseSecondCard();
		}
	}

	private void clickWish(UIButton p_button)
	{
		// Turning the wish off always works. Turning it on requires user.wish > 0, and otherwise
		// shows a notice.
		if (m_withWish)
		{
			m_withWish = false;
			m_checkBoxYes.visible = m_withWish;
		}
		else if (m_game.user.wish > 0)
		{
			m_withWish = true;
			m_checkBoxYes.visible = m_withWish;
		}
		else
		{
			InfoPopup infoPopup = m_game.getUI().showScreenOver(UIScreenFactory.NOTICE_POPUP) as InfoPopup;
			infoPopup.showIcon(false);
			infoPopup.setContent(Localization.getString("TXT_CARD_NOWISH"));
		}
	}

	private void popupChooseFirstCard()
	{
		m_canClickFirst = true;
		m_thirdCardBtn.visible = true;
		Hashtable selected = new Hashtable();
		if (!RuntimeServices.EqualityOperator(null, m_selectCard))
		{
			selected[m_selectCard] = true;
		}
		Deck deck = m_game.user.deck;
		UnityScript.Lang.Array lineup = deck.lineup;
		UnityScript.Lang.Array reserve = deck.deck;
		// Candidates come from both the lineup and the reserve deck. Type 4 cards are handled as
		// PlayerCard and type 3 cards as GearCard.
		UnityScript.Lang.Array allCards = lineup.Concat(reserve);
		UnityScript.Lang.Array candidates = new UnityScript.Lang.Array();
		for (int i = 0; i < allCards.length; i++)
		{
			Card card = allCards[i] as Card;
			int partnerCount = 0;
			Card card2 = null;
			// Gear at generation 3 or higher cannot be a main card.
			if (card.type == 3 && card.generation >= 3)
			{
				continue;
			}
			for (int j = 0; j < allCards.length; j++)
			{
				object entry = allCards[j];
				if (!(entry is Card))
				{
					entry = RuntimeServices.Coerce(entry, typeof(Card));
				}
				Card card3 = (Card)entry;
				// A partner is any other card with the same baseId and generation whose cardState
				// is not 1. For example, two generation-1 cards with baseId 7 each count the
				// other, so both are listed.
				if (!RuntimeServices.EqualityOperator(card, card3) && card.baseId == card3.baseId && card.generation == card3.generation && card3.cardState != 1)
				{
					partnerCount++;
				}
				// For a player card, a loose gear card that canPowerPlayerGear accepts makes the
				// gear the player already has equipped in that slot a candidate. The player card
				// itself does not qualify this way.
				if (card.type == 4 && card3.type == 3)
				{
					PlayerCard playerCard = card as PlayerCard;
					GearCard gearCard = card3 as GearCard;
					if (canPowerPlayerGear(playerCard, gearCard))
					{
						switch (gearCard.subtype)
						{
						case 1:
							card2 = playerCard.headCard;
							break;
						case 2:
							card2 = playerCard.armsCard;
							break;
						case 3:
							card2 = playerCard.shoesCard;
							break;
						}
					}
				}
			}
			if (partnerCount > 0)
			{
				bool qualifies = true;
				if (card.type == 4)
				{
					PlayerCard playerCard2 = card as PlayerCard;
					// A player card qualifies through a partner only when it is below generation 4
					// and has reached maxLevel.
					if (playerCard2.generation >= 4 || playerCard2.level < playerCard2.maxLevel)
					{
						qualifies = false;
					}
				}
				if (qualifies)
				{
					candidates.Add(card);
				}
			}
			if (!RuntimeServices.EqualityOperator(card2, null))
			{
				candidates.Add(card2);
			}
		}
		// When nothing qualifies, a notice is shown instead of the chooser.
		if (candidates.length > 0)
		{
			ChooseCardPopup chooseCardPopup = m_game.getUI().showScreenOver(UIScreenFactory.CHOOSE_CARD_POPUP) as ChooseCardPopup;
			candidates = deck.sortDeck(candidates, 0);
			chooseCardPopup.populateData(candidates, selected, 1);
			chooseCardPopup.addCloseCallback(chooseFirstCardFinished);
		}
		else
		{
			InfoPopup infoPopup = m_game.getUI().showScreenOver(UIScreenFactory.NOTICE_POPUP) as InfoPopup;
			infoPopup.showIcon(false);
			infoPopup.setContent(Localization.getString("TXT_CARD_NOEVOLVECARD"));
		}
	}

	private void popupChooseSecondCard()
	{
		Hashtable selected = new Hashtable();
		if (!RuntimeServices.EqualityOperator(null, m_selectSecondCard))
		{
			selected[m_selectSecondCard] = true;
		}
		// Main cards at the cap (player generation 4 or higher, gear generation 3 or higher) get a
		// notice and no chooser.
		if ((m_selectCard.type == 4 && m_selectCard.generation >= 4) || (m_selectCard.type == 3 && m_selectCard.generation >= 3))
		{
			InfoPopup infoPopup = m_game.getUI().showScreenOver(UIScreenFactory.NOTICE_POPUP) as InfoPopup;
			infoPopup.showIcon(false);
			infoPopup.setContent(Localization.getString("TXT_CARD_CANNOTEVOLVE"));
			return;
		}
		// The chooser opens even when m_feedCards is empty. In that case it is left without data.
		ChooseCardPopup chooseCardPopup = m_game.getUI().showScreenOver(UIScreenFactory.CHOOSE_CARD_POPUP) as ChooseCardPopup;
		chooseCardPopup.addCloseCallback(chooseSecondCardFinished);
		if (!RuntimeServices.EqualityOperator(null, m_feedCards) && ((ICollection)m_feedCards).Count > 0)
		{
			Deck deck = m_game.user.deck;
			m_feedCards = deck.sortDeck(m_feedCards, 0);
			chooseCardPopup.populateData(m_feedCards, selected, 1);
		}
	}

	private void toCardContorl()
	{
		m_game.handleMessage(0, GameState.GOTO_CARDCONTROL);
		dispose();
	}

	private void chooseFirstCardFinished(Hashtable p_selectCard)
	{
		if (p_selectCard.Count <= 0)
		{
			return;
		}
		// If the selection holds several keys, the last one enumerated becomes the main card. An
		// empty selection changes nothing.
		IEnumerator keyEnumerator = UnityRuntimeServices.GetEnumerator(p_selectCard.Keys);
		while (keyEnumerator.MoveNext())
		{
			object key = keyEnumerator.Current;
			m_selectCard = (key as Card);
			UnityRuntimeServices.Update(keyEnumerator, key);
		}
		m_firstCard.assignCard(m_selectCard);
		// The previous second card and feed list are reset here, because they were tied to the old
		// main card.
		m_flipped.Clear();
		m_firstCardBtn.visible = false;
		m_moneyLabel.text = m_selectCard.evolveCost + string.Empty;
		m_moneyCost = m_selectCard.evolveCost;
		m_feedCards.Clear();
		m_selectSecondCard = null;
		m_secondCardBtn.visible = true;
		Deck deck = m_game.user.deck;
		// Feed cards come only from the reserve deck. Unlike the main card chooser, there is no
		// cardState check here.
		UnityScript.Lang.Array reserve = deck.deck;
		IEnumerator reserveEnumerator = UnityRuntimeServices.GetEnumerator(reserve);
		while (reserveEnumerator.MoveNext())
		{
			object entry = reserveEnumerator.Current;
			if (!(entry is Card))
			{
				entry = RuntimeServices.Coerce(entry, typeof(Card));
			}
			Card card = (Card)entry;
			if (!RuntimeServices.EqualityOperator(card, m_selectCard) && m_selectCard.baseId == card.baseId && m_selectCard.generation == card.generation)
			{
				m_feedCards.Add(card);
				UnityRuntimeServices.Update(reserveEnumerator, card);
			}
			PlayerCard playerCard = null;
			GearCard gearCard = null;
			// For a player main card, loose gear that matches its equipped gear in the same slot
			// can also be fed.
			if (m_selectCard.type == 4 && card.type == 3)
			{
				playerCard = (m_selectCard as PlayerCard);
				gearCard = (card as GearCard);
				UnityRuntimeServices.Update(reserveEnumerator, card);
				if (canPowerPlayerGear(playerCard, gearCard))
				{
					m_feedCards.Add(card);
					UnityRuntimeServices.Update(reserveEnumerator, card);
				}
			}
		}
		// The first feed card is picked automatically. This goes through chooseSecondCardFinished,
		// which sends a preview request.
		if (m_feedCards.length > 0 && !RuntimeServices.EqualityOperator(null, m_feedCards[0]))
		{
			Hashtable selected = new Hashtable();
			selected[m_feedCards[0]] = true;
			chooseSecondCardFinished(selected);
		}
	}

	private void chooseSecondCardFinished(Hashtable p_selectCard)
	{
		// An empty selection, such as closing the chooser without picking, keeps the current
		// second card.
		if (p_selectCard.Count > 0)
		{
			IEnumerator keyEnumerator = UnityRuntimeServices.GetEnumerator(p_selectCard.Keys);
			while (keyEnumerator.MoveNext())
			{
				object key = keyEnumerator.Current;
				m_selectSecondCard = (key as Card);
				UnityRuntimeServices.Update(keyEnumerator, key);
			}
			m_secondCard.assignCard(m_selectSecondCard);
			m_secondCardBtn.visible = false;
			// With both cards chosen, the server previews the evolved card; update shows it.
			BaseService.apiData["cardOne"] = m_selectCard;
			BaseService.apiData["cardTwo"] = m_selectSecondCard;
			m_game.handleMessage(0, GameState.PREVIEW_EVOLVE);
		}
	}

	protected virtual void flipCard(UIButton p_button)
	{
		if (RuntimeServices.EqualityOperator(null, m_selectCard))
		{
			return;
		}
		// Only player cards, type 4, flip. Other card types ignore the swipe.
		if (m_selectCard.type == 4)
		{
			CardFlip cardFlip = p_button as CardFlip;
			if (!RuntimeServices.EqualityOperator(null, cardFlip))
			{
				cardFlip.flip();
			}
		}
	}

	protected virtual void flipCard3(UIButton p_button)
	{
		Card card = null;
		// The preview card wins when present. Without a preview or an evolved card, the swipe does
		// nothing.
		if (!RuntimeServices.EqualityOperator(null, m_previewEvolvedCard))
		{
			card = m_previewEvolvedCard;
		}
		else
		{
			if (RuntimeServices.EqualityOperator(null, m_evolvedCard))
			{
				return;
			}
			card = m_evolvedCard;
		}
		if (card.type == 4)
		{
			CardFlip cardFlip = p_button as CardFlip;
			if (!RuntimeServices.EqualityOperator(null, cardFlip))
			{
				cardFlip.flip();
			}
		}
	}

	protected virtual void showStatDeck(UIButton p_button)
	{
		if (RuntimeServices.EqualityOperator(null, m_selectCard))
		{
			return;
		}
		PlayerCard playerCard = m_selectCard as PlayerCard;
		if (RuntimeServices.EqualityOperator(null, playerCard))
		{
			return;
		}
		// The attribute panel is expected to be the card view's last child. The first call creates
		// and attaches it, and later calls toggle its visibility and record it in m_flipped.
		AttributePanel attributePanel = p_button.getChildAt(p_button.numChildren - 1) as AttributePanel;
		if (RuntimeServices.EqualityOperator(null, attributePanel) && !RuntimeServices.EqualityOperator(null, playerCard))
		{
			attributePanel = new AttributePanel("UIData/AttributePanel250x350");
			attributePanel.setCard(playerCard as PlayerCard);
			attributePanel.visible = true;
			m_flipped[playerCard] = true;
			p_button.addElement(attributePanel);
			refreshPosition();
		}
		else if (!RuntimeServices.EqualityOperator(null, playerCard))
		{
			attributePanel.setCard(playerCard as PlayerCard);
			attributePanel.visible = !attributePanel.visible;
			m_flipped[playerCard] = attributePanel.visible;
		}
		else if (attributePanel != null)
		{
			attributePanel.visible = false;
			m_flipped[playerCard] = attributePanel.visible;
		}
	}

	protected virtual void showStatDeck3(UIButton p_button)
	{
		// Works like showStatDeck, but for the third slot, using the preview card or, if there is
		// none, the evolved card.
		PlayerCard playerCard = null;
		if (!RuntimeServices.EqualityOperator(null, m_previewEvolvedCard))
		{
			playerCard = (m_previewEvolvedCard as PlayerCard);
		}
		else
		{
			if (RuntimeServices.EqualityOperator(null, m_evolvedCard))
			{
				return;
			}
			playerCard = (m_evolvedCard as PlayerCard);
		}
		if (RuntimeServices.EqualityOperator(null, playerCard))
		{
			return;
		}
		AttributePanel attributePanel = p_button.getChildAt(p_button.numChildren - 1) as AttributePanel;
		if (RuntimeServices.EqualityOperator(null, attributePanel) && !RuntimeServices.EqualityOperator(null, playerCard))
		{
			attributePanel = new AttributePanel("UIData/AttributePanel250x350");
			attributePanel.setCard(playerCard as PlayerCard);
			attributePanel.visible = true;
			m_flipped[playerCard] = true;
			p_button.addElement(attributePanel);
			refreshPosition();
		}
		else if (!RuntimeServices.EqualityOperator(null, playerCard))
		{
			attributePanel.setCard(playerCard as PlayerCard);
			attributePanel.visible = !attributePanel.visible;
			m_flipped[playerCard] = attributePanel.visible;
		}
		else if (attributePanel != null)
		{
			attributePanel.visible = false;
			m_flipped[playerCard] = attributePanel.visible;
		}
	}

	private bool canPowerPlayerGear(PlayerCard p_player, GearCard p_gear)
	{
		// Gear at generation 3 or higher can never be fed.
		if (p_gear.generation >= 3)
		{
			return false;
		}
		GearCard gearCard = null;
		// Subtype 1, 2 and 3 pick the head, arms or shoes card the player has equipped. Any other
		// subtype leaves gearCard null, so the result is false.
		switch (p_gear.subtype)
		{
		case 1:
			gearCard = p_player.headCard;
			break;
		case 2:
			gearCard = p_player.armsCard;
			break;
		case 3:
			gearCard = p_player.shoesCard;
			break;
		}
		if (!RuntimeServices.EqualityOperator(null, gearCard))
		{
			if (gearCard.generation >= 3)
			{
				return false;
			}
			// True only when the equipped gear matches the loose gear. For example, equipped head
			// gear with baseId 12 at generation 1 accepts a loose generation-1 head gear with
			// baseId 12.
			if (gearCard.baseId == p_gear.baseId && gearCard.generation == p_gear.generation)
			{
				return true;
			}
		}
		return false;
	}

	private void evolveFinished(bool p_isSuccess)
	{
		Deck deck = m_game.user.deck;
		Wallet wallet = m_game.user.wallet;
		// On success, both selections are cleared, the slot buttons are shown again, and the
		// evolved card goes in the third slot. m_firstCard keeps its old card view.
		if (p_isSuccess)
		{
			m_firstCardBtn.visible = true;
			m_secondCardBtn.visible = true;
			if (!RuntimeServices.EqualityOperator(null, m_evolvedCard))
			{
				m_thirdCard.assignCard(m_evolvedCard);
				m_thirdCardBtn.visible = false;
			}
			m_coins.tickToValue(wallet.igc);
			m_selectCard = null;
			m_selectSecondCard = null;
		}
		else
		{
			// On failure, only the feed card is cleared, so the same main card can be tried with
			// another feed.
			m_secondCardBtn.visible = true;
			m_selectSecondCard = null;
			m_coins.tickToValue(wallet.igc);
			ErrorPopup2 errorPopup = m_game.getUI().showScreenOver(UIScreenFactory.ERROR_POPUP) as ErrorPopup2;
			errorPopup.setContent(Localization.getString("TXT_CARD_EVOLVEFAILD"));
		}
	}

	private void previewEvolvedCard()
	{
		if (!RuntimeServices.EqualityOperator(null, m_previewEvolvedCard))
		{
			m_thirdCardBtn.visible = false;
			m_thirdCard.assignCard(m_previewEvolvedCard);
		}
	}

	public override void update()
	{
		base.update();
		Hashtable apiData = BaseService.apiData;
		// Any non-null "cards" value counts as the card list having arrived. The list itself is
		// not read here, because popupChooseFirstCard reads the user's deck.
		object cardsValue = apiData["cards"];
		if (!(cardsValue is UnityScript.Lang.Array))
		{
			cardsValue = RuntimeServices.Coerce(cardsValue, typeof(UnityScript.Lang.Array));
		}
		UnityScript.Lang.Array cards = (UnityScript.Lang.Array)cardsValue;
		if (!RuntimeServices.EqualityOperator(null, cards))
		{
			m_needRefresh = false;
			popupChooseFirstCard();
			// Clearing stops the next update from opening the chooser again. Because the table is
			// shared, each later check in this call also finds its key gone.
			apiData.Clear();
		}
		if (!RuntimeServices.EqualityOperator(null, apiData["isSuccess"]))
		{
			bool isSuccess = RuntimeServices.UnboxBoolean(apiData["isSuccess"]);
			if (isSuccess)
			{
				// A success reply without an "evolvedCard" is not handled and apiData is not
				// cleared, so the next update checks it again.
				Card card = apiData["evolvedCard"] as Card;
				if (!RuntimeServices.EqualityOperator(null, card))
				{
					m_evolvedCard = card;
					evolveFinished(isSuccess);
					apiData.Clear();
				}
			}
			else
			{
				evolveFinished(isSuccess);
				apiData.Clear();
			}
		}
		// A preview reply stores the card and shows it in the third slot.
		Card card2 = apiData["previewEvolvedCard"] as Card;
		if (!RuntimeServices.EqualityOperator(null, card2))
		{
			m_previewEvolvedCard = card2;
			previewEvolvedCard();
			apiData.Clear();
		}
		// A "choseCard" value preselects the main card as if it had been picked in the chooser,
		// which also builds m_feedCards and auto-picks a feed card.
		Card card3 = apiData["choseCard"] as Card;
		if (!RuntimeServices.EqualityOperator(null, card3))
		{
			Hashtable selected = new Hashtable();
			selected[card3] = true;
			chooseFirstCardFinished(selected);
			apiData.Clear();
		}
	}

	public override void dispose()
	{
		base.dispose();
	}
}
