using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class EvolvePlayerScreenV2 : UIEADBarWindow
{
	protected bool m_needRefresh;

	protected int m_moneyCost;

	protected Card m_previewEvolvedCard;

	protected Card m_evolvedCard;

	protected Hashtable m_flipped;

	protected UnityScript.Lang.Array m_feedCards;

	protected Card m_selectSecondCard;

	protected Card m_selectCard;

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
		m_needRefresh = true;
		m_flipped = new Hashtable();
		m_feedCards = new UnityScript.Lang.Array();
		m_canClickFirst = true;
		parseFile("UIData/EvolvePlayerScreenV2");
		name = "EvolvePlayerScreenV2";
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
		// Wish usage defaults to on whenever the user owns at least one.
		if (m_game.user.wish > 0)
		{
			m_withWish = true;
		}
		m_checkBoxYes.visible = m_withWish;
		m_evolveBtn.addClickCallback(onClickEvolve);
		m_firstCardBtn.addClickCallback(chooseFirstCard);
		m_secondCardBtn.addClickCallback(chooseSecondCard);
		m_firstCard.addClickCallback(chooseFirstCard);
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
		addReturnCallback(toCardContorl);
	}

	private void onClickEvolve(UIButton p_button)
	{
		// The second card may still be null here; the request carries whatever is selected.
		if (RuntimeServices.EqualityOperator(null, m_selectCard))
		{
			InfoPopup infoPopup = m_game.getUI().showScreenOver(UIScreenFactory.NOTICE_POPUP) as InfoPopup;
			infoPopup.showIcon(false);
			infoPopup.setContent(Localization.getString("TXT_CARD_CHOOSEMAINCARD"));
			return;
		}
		Wallet wallet = m_game.user.wallet;
		// Cost comes from the main card's evolveCost, set when it was chosen; with no card chosen
		// it stays 0.
		if (wallet.igc < m_moneyCost)
		{
			InfoPopup infoPopup2 = m_game.getUI().showScreenOver(UIScreenFactory.NOTICE_POPUP) as InfoPopup;
			infoPopup2.showIcon(false);
			infoPopup2.setContent(Localization.getString("TXT_ERROR_NOCOINS"));
			return;
		}
		Hashtable apiData = BaseService.apiData;
		// The shared buffer is cleared first so leftover reply keys cannot be mistaken for this
		// request's result.
		apiData.Clear();
		apiData["cardOne"] = m_selectCard;
		apiData["cardTwo"] = m_selectSecondCard;
		apiData["withWish"] = m_withWish;
		m_game.handleMessage(0, GameState.EVOLVE_CARDS);
	}

	private void chooseFirstCard(UIButton p_button)
	{
		// Guard against double taps while the card list request is pending; the list is fetched
		// from the server only once, after which the cached deck is reused.
		if (m_canClickFirst)
		{
			m_canClickFirst = false;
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
		// Turning the wish off is always allowed; turning it on requires at least one wish left.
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
		// Re-enables the first-card click that chooseFirstCard disabled, so the guard is released
		// whether or not any candidate is found.
		m_canClickFirst = true;
		m_thirdCardBtn.visible = true;
		Hashtable hashtable = new Hashtable();
		if (!RuntimeServices.EqualityOperator(null, m_selectCard))
		{
			hashtable[m_selectCard] = true;
		}
		Deck deck = m_game.user.deck;
		UnityScript.Lang.Array array = deck.lineup;
		UnityScript.Lang.Array array2 = deck.deck;
		// Candidates are drawn from lineup and reserve together, so a main card can be matched
		// with a copy sitting in either list.
		UnityScript.Lang.Array array3 = array.Concat(array2);
		UnityScript.Lang.Array array4 = new UnityScript.Lang.Array();
		for (int i = 0; i < array3.length; i++)
		{
			Card card = array3[i] as Card;
			int num = 0;
			Card card2 = null;
			// Type 3 cards of generation 3 or higher can never be a main card and are skipped
			// before pairing.
			if (card.type == 3 && card.generation >= 3)
			{
				continue;
			}
			for (int j = 0; j < array3.length; j++)
			{
				object obj = array3[j];
				if (!(obj is Card))
				{
					obj = RuntimeServices.Coerce(obj, typeof(Card));
				}
				Card card3 = (Card)obj;
				// A card counts as evolvable only when another distinct card shares both baseId
				// and generation; copies with cardState 1 do not count as partners.
				if (!RuntimeServices.EqualityOperator(card, card3) && card.baseId == card3.baseId && card.generation == card3.generation && card3.cardState != 1)
				{
					num++;
				}
				// For a type 4 card, each gear in the pool that could power its slot adds the
				// player's currently equipped gear for that slot as a candidate instead of the
				// player itself.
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
			if (num > 0)
			{
				bool flag = true;
				if (card.type == 4)
				{
					PlayerCard playerCard2 = card as PlayerCard;
					// Type 4 cards qualify through duplicates only below generation 4 and at
					// maximum level; a gear match can still add their equipped gear above.
					if (playerCard2.generation >= 4 || playerCard2.level < playerCard2.maxLevel)
					{
						flag = false;
					}
				}
				if (flag)
				{
					array4.Add(card);
				}
			}
			if (!RuntimeServices.EqualityOperator(card2, null))
			{
				array4.Add(card2);
			}
		}
		if (array4.length > 0)
		{
			ChooseCardPopup chooseCardPopup = m_game.getUI().showScreenOver(UIScreenFactory.CHOOSE_CARD_POPUP) as ChooseCardPopup;
			array4 = deck.sortDeck(array4, 0);
			chooseCardPopup.populateData(array4, hashtable, 1);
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
		Hashtable hashtable = new Hashtable();
		if (!RuntimeServices.EqualityOperator(null, m_selectSecondCard))
		{
			hashtable[m_selectSecondCard] = true;
		}
		// Same generation ceilings as the first-card filter: type 4 stops at 4 and type 3 at 3.
		if ((m_selectCard.type == 4 && m_selectCard.generation >= 4) || (m_selectCard.type == 3 && m_selectCard.generation >= 3))
		{
			InfoPopup infoPopup = m_game.getUI().showScreenOver(UIScreenFactory.NOTICE_POPUP) as InfoPopup;
			infoPopup.showIcon(false);
			infoPopup.setContent(Localization.getString("TXT_CARD_CANNOTEVOLVE"));
			return;
		}
		ChooseCardPopup chooseCardPopup = m_game.getUI().showScreenOver(UIScreenFactory.CHOOSE_CARD_POPUP) as ChooseCardPopup;
		chooseCardPopup.addCloseCallback(chooseSecondCardFinished);
		// With no feed cards the popup opens empty rather than showing a message.
		if (!RuntimeServices.EqualityOperator(null, m_feedCards) && ((ICollection)m_feedCards).Count > 0)
		{
			Deck deck = m_game.user.deck;
			m_feedCards = deck.sortDeck(m_feedCards, 0);
			chooseCardPopup.populateData(m_feedCards, hashtable, 1);
		}
	}

	private void toCardContorl()
	{
		m_game.handleMessage(0, GameState.GOTO_CARDCONTROL);
		dispose();
	}

	private void chooseFirstCardFinished(Hashtable p_selectCard)
	{
		// An empty result means the popup was closed without choosing, so the current selection is
		// kept.
		if (p_selectCard.Count <= 0)
		{
			return;
		}
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(p_selectCard.Keys);
		// Keys are walked to the end, so with several keys the last one enumerated wins; Hashtable
		// order is unspecified.
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			m_selectCard = (current as Card);
			UnityRuntimeServices.Update(enumerator, current);
		}
		m_firstCard.assignCard(m_selectCard);
		// Flip states belong to the previous main card and are reset on every new choice.
		m_flipped.Clear();
		m_firstCardBtn.visible = false;
		m_moneyLabel.text = m_selectCard.evolveCost + string.Empty;
		m_moneyCost = m_selectCard.evolveCost;
		m_feedCards.Clear();
		m_selectSecondCard = null;
		m_secondCardBtn.visible = true;
		UnityScript.Lang.Array feedCards = m_feedCards;
		Card selectCard = m_selectCard;
		Deck deck = m_game.user.deck;
		// Unlike the first-card pool, feed cards come from the reserve deck only, not the lineup.
		UnityScript.Lang.Array array = deck.deck;
		IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(array);
		while (enumerator2.MoveNext())
		{
			object current2 = enumerator2.Current;
			if (!(current2 is Card))
			{
				current2 = RuntimeServices.Coerce(current2, typeof(Card));
			}
			Card card = (Card)current2;
			// Same baseId and generation as the main card, excluding the main card itself; the
			// cardState check used in the first filter is not applied here.
			if (!RuntimeServices.EqualityOperator(card, selectCard) && selectCard.baseId == card.baseId && selectCard.generation == card.generation)
			{
				feedCards.Add(card);
				UnityRuntimeServices.Update(enumerator2, card);
			}
			PlayerCard playerCard = null;
			GearCard gearCard = null;
			if (selectCard.type == 4 && card.type == 3)
			{
				playerCard = (selectCard as PlayerCard);
				gearCard = (card as GearCard);
				UnityRuntimeServices.Update(enumerator2, card);
				if (canPowerPlayerGear(playerCard, gearCard))
				{
					feedCards.Add(card);
					UnityRuntimeServices.Update(enumerator2, card);
				}
			}
		}
		// The first matching feed card is picked automatically so the evolve button can be pressed
		// without opening the second popup.
		if (feedCards.length > 0 && !RuntimeServices.EqualityOperator(null, feedCards[0]))
		{
			Hashtable hashtable = new Hashtable();
			hashtable[feedCards[0]] = true;
			chooseSecondCardFinished(hashtable);
		}
	}

	private void chooseSecondCardFinished(Hashtable p_selectCard)
	{
		if (p_selectCard.Count > 0)
		{
			IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(p_selectCard.Keys);
			while (enumerator.MoveNext())
			{
				object current = enumerator.Current;
				m_selectSecondCard = (current as Card);
				UnityRuntimeServices.Update(enumerator, current);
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
		Card selectCard = m_selectCard;
		if (selectCard.type == 4)
		{
			// Only type 4 cards flip; the button must be a CardFlip for anything to happen.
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
		// The preview takes precedence over the last evolved result when both exist.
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
		// The stat panel is expected as the last child of the card; it is created on the first
		// flip and toggled afterwards, with m_flipped tracking visibility per card.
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
		// Same panel handling as showStatDeck, applied to the preview or evolved card.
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
		// Gear of generation 3 or higher can no longer be powered, whether it is the offered gear
		// or the one equipped.
		if (p_gear.generation >= 3)
		{
			return false;
		}
		GearCard gearCard = null;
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
			// Powering needs the equipped gear in the matching slot to share baseId and
			// generation; an empty slot or a subtype outside 1 to 3 yields false.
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
		if (p_isSuccess)
		{
			// After success both selections are cleared and their pickers reshown so a new pair
			// must be chosen; the evolved card stays shown in the third slot.
			m_firstCardBtn.visible = true;
			m_secondCardBtn.visible = true;
			if (!RuntimeServices.EqualityOperator(null, m_evolvedCard))
			{
				m_thirdCard.assignCard(m_evolvedCard);
				m_thirdCardBtn.visible = false;
			}
			// Coins animate to the wallet balance, which is expected to already reflect the
			// charge.
			m_coins.tickToValue(wallet.igc);
			m_selectCard = null;
			m_selectSecondCard = null;
		}
		else
		{
			// On failure the main card stays selected and only the feed card must be chosen again.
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
		// Shared buffer polled every frame: each branch below consumes one server reply and clears
		// the whole table, so at most one reply kind is normally handled per frame and later keys
		// in the same frame are dropped.
		object obj = apiData["cards"];
		if (!(obj is UnityScript.Lang.Array))
		{
			obj = RuntimeServices.Coerce(obj, typeof(UnityScript.Lang.Array));
		}
		UnityScript.Lang.Array array = (UnityScript.Lang.Array)obj;
		if (!RuntimeServices.EqualityOperator(null, array))
		{
			m_needRefresh = false;
			popupChooseFirstCard();
			apiData.Clear();
		}
		if (!RuntimeServices.EqualityOperator(null, apiData["isSuccess"]))
		{
			bool flag = RuntimeServices.UnboxBoolean(apiData["isSuccess"]);
			if (flag)
			{
				Card card = apiData["evolvedCard"] as Card;
				// A successful reply without an evolved card is left in the buffer untouched, so
				// it is retried on the next frame until the card arrives.
				if (!RuntimeServices.EqualityOperator(null, card))
				{
					m_evolvedCard = card;
					evolveFinished(flag);
					apiData.Clear();
				}
			}
			else
			{
				evolveFinished(flag);
				apiData.Clear();
			}
		}
		Card card2 = apiData["previewEvolvedCard"] as Card;
		if (!RuntimeServices.EqualityOperator(null, card2))
		{
			m_previewEvolvedCard = card2;
			previewEvolvedCard();
			apiData.Clear();
		}
		Card card3 = apiData["choseCard"] as Card;
		if (!RuntimeServices.EqualityOperator(null, card3))
		{
			Hashtable hashtable = new Hashtable();
			hashtable[card3] = true;
			chooseFirstCardFinished(hashtable);
			apiData.Clear();
		}
	}

	public override void dispose()
	{
		base.dispose();
	}
}
