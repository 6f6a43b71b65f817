/*
 * Runs the card-training screen: the player picks one card to train and up to six feed cards, sees
 * a preview of the experience gain and coin cost, and then starts training. Views are bound once
 * in _setupLocal. Each popup's close callback (chooseCardFinished, chooseFeedCardFinished) stores
 * the choice and redraws through refreshResult and refreshFeedCards. Training is requested by
 * writing the selection into the shared BaseService.apiData table and sending
 * GameState.TRAIN_CARD. The result comes back through that same table: update polls it each frame
 * for a "trainedCard" entry and then calls trainFinished.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class TrainPlayerScreenV2 : UIEADBarWindow
{
	/// <summary>
	/// Coin cost of the current feed selection, written by refreshFeedCards and zeroed by
	/// refreshResult once a trained card is shown; onClickTrian compares it with the wallet.
	/// </summary>
	private int m_moneyCost;

	/// <summary>
	/// Card taken from apiData["trainedCard"] in update, shown as the result and then made the new
	/// selection by trainFinished.
	/// </summary>
	private Card m_trainedCard;

	/// <summary>
	/// Feed cards are the keys of this table; its keys fill the slots and the whole table is sent
	/// as "feedCardMap". It is replaced by the popup's result and reset whenever a different card
	/// to train is chosen.
	/// </summary>
	private Hashtable m_selectFeedCardMap;

	/// <summary>
	/// Slot number (1 to 6) of the feed slot last clicked; chooseFeedCard proceeds only while this
	/// is 0, and popupChooseFeedCard sets it back to 0 on entry.
	/// </summary>
	private int m_clickFeedCardNum;

	/// <summary>
	/// Card being trained; most actions return early or show a notice while this is null.
	/// </summary>
	private Card m_selectCard;

	/// <summary>
	/// When true the previewed experience is doubled; it can only be switched on while the user has
	/// wishes left.
	/// </summary>
	private bool m_withWish;

	private bool m_canClickFirst;

	/// <summary>
	/// Cards offered by the first-card popup, built by refreshCards with lineup cards ahead of the
	/// sorted deck cards.
	/// </summary>
	private Array m_cards;

	/// <summary>
	/// Maps a card to whether its attribute panel is showing; cleared whenever a new card to train
	/// is chosen.
	/// </summary>
	private Hashtable m_flipped;

	private UILabel m_levelLabel;

	private UILabel m_nameLabel;

	private UILabel m_shootLabel;

	private UILabel m_shootAddLabel;

	private UILabel m_defenseLabel;

	private UILabel m_defenseAddLabel;

	private UILabel m_dunkLabel;

	private UILabel m_dunkAddLabel;

	private UILabel m_reboundLabel;

	private UILabel m_reboundAddLabel;

	private UILabel m_passLabel;

	private UILabel m_passAddLabel;

	private UILabel m_awarenessLabel;

	private UILabel m_awarenessAddLabel;

	private UILabel m_speedLabel;

	private UILabel m_speedAddLabel;

	private UILabel m_addExpLabel;

	private UILabel m_needExpLabel;

	/// <summary>
	/// Attribute panel last shown on the first card, kept in step with the selection while it is
	/// visible.
	/// </summary>
	private AttributePanel m_selectPanel;

	private UICard m_firstCard;

	private UIButton m_firstCardBtn;

	private UIButton m_trainBtn;

	private UIButton m_wishBtn;

	private UIImage m_checkBoxYes;

	private UILabel m_moneyLabel;

	/// <summary>
	/// Shows current experience against the total needed for the next level, plus the expected
	/// experience after training.
	/// </summary>
	private UserExperienceBar m_levelBar;

	/// <summary>
	/// The tables and list are created before parseFile and _setupLocal, because _setupLocal ends
	/// by calling refreshCards, which clears and fills m_cards.
	/// </summary>
	public TrainPlayerScreenV2(Game p_game)
		: base(p_game)
	{
		m_selectFeedCardMap = new Hashtable();
		m_canClickFirst = true;
		m_cards = new Array();
		m_flipped = new Hashtable();
		parseFile("UIData/TrainPlayerScreenV2");
		name = "TrainPlayerScreenV2";
		this._setupLocal();
	}

	/// <summary>
	/// Needs parseFile to have run first, since every view here is looked up by name in the parsed
	/// layout.
	/// </summary>
	private void _setupLocal()
	{
		m_coins = new CoinCount(getView("coins") as UILabel);
		m_diamonds = new CoinCount(getView("diamonds") as UILabel);
		addElement(m_coins);
		addElement(m_diamonds);
		m_moneyLabel = (UILabel)getView("moneyLabel");
		m_firstCardBtn = (UIButton)getView("firstCardBtn");
		m_firstCard = (UICard)getView("firstCard");
		m_trainBtn = (UIButton)getView("trainBtn");
		m_wishBtn = (UIButton)getView("wishBtn");
		m_checkBoxYes = (UIImage)getView("checkBoxYes");
		m_addExpLabel = (UILabel)getView("addExpLabel");
		m_needExpLabel = (UILabel)getView("needExpLabel");
		m_levelLabel = (UILabel)getView("levelLabel");
		m_nameLabel = (UILabel)getView("nameLabel");
		m_shootLabel = (UILabel)getView("shootLabel");
		m_shootAddLabel = (UILabel)getView("shootAddLabel");
		m_defenseLabel = (UILabel)getView("defenseLabel");
		m_defenseAddLabel = (UILabel)getView("defenseAddLabel");
		m_dunkLabel = (UILabel)getView("dunkLabel");
		m_dunkAddLabel = (UILabel)getView("dunkAddLabel");
		m_reboundLabel = (UILabel)getView("reboundLabel");
		m_reboundAddLabel = (UILabel)getView("reboundAddLabel");
		m_passLabel = (UILabel)getView("passLabel");
		m_passAddLabel = (UILabel)getView("passAddLabel");
		m_awarenessLabel = (UILabel)getView("awarenessLabel");
		m_awarenessAddLabel = (UILabel)getView("awarenessAddLabel");
		m_speedLabel = (UILabel)getView("speedLabel");
		m_speedAddLabel = (UILabel)getView("speedAddLabel");
		UIImage p_bar = (UIImage)getView("levelBar");
		UIMeterFill currentBar = (UIMeterFill)getView("levelFill");
		UIMeterFill expectBar = (UIMeterFill)getView("expectLevelFill");
		UILabel maxLevel = (UILabel)getView("levelMax");
		m_levelBar = new UserExperienceBar(expectBar, p_bar, currentBar, m_game, maxLevel);
		// The wish checkbox starts ticked only when the user has at least one wish left.
		if (m_game.user.wish > 0)
		{
			m_withWish = true;
		}
		m_checkBoxYes.visible = m_withWish;
		m_wishBtn.addClickCallback(clickWish);
		m_trainBtn.addClickCallback(onClickTrian);
		m_firstCardBtn.addClickCallback(chooseFirstCard);
		m_firstCard.addClickCallback(chooseFirstCard);
		m_firstCard.addSwipeCallback(flipCard);
		// The attribute panel is toggled halfway through the card flip, so it appears on the
		// card's back face.
		m_firstCard.midFlip = showStatDeck;
		m_canClickFirst = true;
		m_clickFeedCardNum = 0;
		// Each slot i uses views named "feedCard{i}Btn", "feedCard{i}" and "addImage{i}". The add
		// images stay hidden until refreshFeedCards runs with a card selected, and chooseFeedCard
		// relies on this naming.
		for (int i = 1; i <= 6; i++)
		{
			string baseViewName = "feedCard";
			string btnString = "Btn";
			string imgString = "addImage";
			UIButton btn = (UIButton)getView(baseViewName + i + btnString);
			UICard border = (UICard)getView(baseViewName + i);
			UIImage addImage = (UIImage)getView(imgString + i);
			addImage.visible = false;
			btn.addClickCallback(chooseFeedCard);
			border.addClickCallback(chooseFeedCard);
		}
		Wallet wallet = m_game.user.wallet;
		if (!(null == m_diamonds))
		{
			// Setting value and then ticking to the same figure shows the diamond count at once,
			// with nothing to animate.
			m_diamonds.value = wallet.diamond;
			m_diamonds.tickToValue(wallet.diamond);
		}
		if (!(null == m_coins))
		{
			m_coins.value = wallet.igc;
		}
		addReturnCallback(toCardContorl);
		// Fills m_cards now, so the first-card popup has data on its first opening.
		refreshCards();
	}

	private void toCardContorl()
	{
		// The message is sent before dispose, which releases this screen's references.
		m_game.handleMessage(0, GameState.GOTO_CARDCONTROL);
		dispose();
	}

	protected virtual void flipCard(UIButton p_button)
	{
		if (null == m_selectCard)
		{
			return;
		}
		// Only type 4 cards flip, and only when the swiped button is a CardFlip; any other swipe
		// does nothing.
		if (m_selectCard.type == 4)
		{
			CardFlip m_cardFlip = p_button as CardFlip;
			if (null != m_cardFlip)
			{
				m_cardFlip.flip();
			}
		}
	}

	protected virtual void showStatDeck(UIButton p_button)
	{
		if (null == m_selectCard)
		{
			return;
		}
		PlayerCard target = m_selectCard as PlayerCard;
		if (!(null == target))
		{
			AttributePanel m_card = null;
			// The attribute panel, once added, is the button's last child. Finding it there means
			// later flips toggle the existing panel instead of adding another.
			m_card = p_button.getChildAt(p_button.numChildren - 1) as AttributePanel;
			if (null == m_card && null != target)
			{
				// First flip for this button: build the panel, record it as shown and re-lay out
				// the screen.
				m_card = new AttributePanel("UIData/AttributePanel250x350");
				m_card.setCard(m_selectCard as PlayerCard);
				m_card.visible = true;
				m_flipped[m_selectCard] = true;
				p_button.addElement(m_card);
				refreshPosition();
			}
			else if (null != target)
			{
				// Later flips give the panel the current card and invert its visibility, recording
				// the new state per card.
				m_card.setCard(m_selectCard as PlayerCard);
				m_card.visible = !m_card.visible;
				m_flipped[m_selectCard] = m_card.visible;
			}
			else if (null != m_card)
			{
				m_card.visible = false;
				m_flipped[m_selectCard] = m_card.visible;
			}
			m_selectPanel = m_card;
		}
	}

	private void chooseFirstCard(UIButton p_button)
	{
		if (m_canClickFirst)
		{
			m_canClickFirst = false;
			this.popupChooseFirstCard();
		}
	}

	private void popupChooseFirstCard()
	{
		// The flag is raised again here, so chooseFirstCard's guard blocks only re-entry during
		// this same call.
		m_canClickFirst = true;
		ChooseCardPopup m_popup = m_game.getUI().showScreenOver(UIScreenFactory.CHOOSE_CARD_POPUP) as ChooseCardPopup;
		Hashtable selectedCards = new Hashtable();
		if (null != m_selectCard)
		{
			selectedCards[m_selectCard] = true;
		}
		// The eligible cards are copied into a new list, and the current selection is pre-marked.
		// The count argument is 1 here and 6 for feed cards, matching the single first-card slot
		// and the six feed slots.
		Array allCard = new Array();
		Card card;
		IEnumerator cardEnumerator = UnityRuntimeServices.GetEnumerator(m_cards);
		while (cardEnumerator.MoveNext())
		{
			card = (Card)cardEnumerator.Current;
			allCard.Add(card);
		}
		m_popup.addCloseCallback(chooseCardFinished);
		m_popup.populateData(allCard, selectedCards, 1);
	}

	private void popupChooseFeedCard()
	{
		m_clickFeedCardNum = 0;
		// Works on a copy, so edits made in the popup change m_selectFeedCardMap only through
		// chooseFeedCardFinished.
		object clone = m_selectFeedCardMap.Clone();
		if (!(clone is Hashtable))
		{
			clone = RuntimeServices.Coerce(clone, typeof(Hashtable));
		}
		Hashtable cloneMap = (Hashtable)clone;
		Array allCard = new Array();
		InfoPopup m_popup = null;
		Array deckCards = m_game.user.deckCards;
		Card dcard;
		IEnumerator deckEnumerator = UnityRuntimeServices.GetEnumerator(deckCards);
		while (deckEnumerator.MoveNext())
		{
			object entry = deckEnumerator.Current;
			if (!(entry is Card))
			{
				entry = RuntimeServices.Coerce(entry, typeof(Card));
			}
			dcard = (Card)entry;
			// Feed candidates are every type 4 deck card except the card being trained.
			if (!(dcard == m_selectCard) && 4 == dcard.type)
			{
				allCard.Add(dcard);
				UnityRuntimeServices.Update(deckEnumerator, dcard);
			}
		}
		// With no candidates the player is offered the store instead, through toStore.
		if (allCard.length <= 0)
		{
			ConfirmPopup confirmPopup = m_game.getUI().showScreenOver(UIScreenFactory.CONFIRM_POPUP) as ConfirmPopup;
			confirmPopup.setText(Localization.getString("TXT_CARD_NOTRAINCARD"));
			confirmPopup.setButtonText(Localization.getString("TXT_STORE_PURCHASE"), Localization.getString("TXT_BUTTON_CANCEL"));
			confirmPopup.addCallback(toStore);
		}
		else
		{
			PlayerCard target = m_selectCard as PlayerCard;
			// A card already at its maximum level cannot be trained, so a notice replaces the
			// picker.
			if (!(null == target) && target.level >= target.maxLevel)
			{
				m_popup = m_game.getUI().showScreenOver(UIScreenFactory.NOTICE_POPUP) as InfoPopup;
				m_popup.showIcon(false);
				((BasePopup)m_popup).setContent(Localization.getString("TXT_CARD_CANNOTTRAIN"));
			}
			else
			{
				allCard = m_game.user.deck.sortDeck(allCard, 1);
				ChooseMultipleCardPopup m_popup2 = m_game.getUI().showScreenOver(UIScreenFactory.CHOOSE_MULTIPLE_CARD_POPUP) as ChooseMultipleCardPopup;
				m_popup2.addCloseCallback(chooseFeedCardFinished);
				m_popup2.populateData(allCard, cloneMap, 6);
			}
		}
	}

	/// <summary>
	/// Turning the wish off always works, but turning it on needs a wish in stock. Either way the
	/// preview is redrawn because the experience gain doubles or halves.
	/// </summary>
	private void clickWish(UIButton p_button)
	{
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
			InfoPopup m_popup = m_game.getUI().showScreenOver(UIScreenFactory.NOTICE_POPUP) as InfoPopup;
			m_popup.showIcon(false);
			((BasePopup)m_popup).setContent(Localization.getString("TXT_CARD_NOWISH"));
		}
		this.refreshFeedCards();
	}

	private void onClickTrian(UIButton p_button)
	{
		InfoPopup m_popup = null;
		// Checks run in order: a card to train, at least one feed card, then enough coins for
		// m_moneyCost; the first failure shows its notice and stops.
		if (null == m_selectCard)
		{
			m_popup = m_game.getUI().showScreenOver(UIScreenFactory.NOTICE_POPUP) as InfoPopup;
			m_popup.showIcon(false);
			((BasePopup)m_popup).setContent(Localization.getString("TXT_CARD_CHOOSETRIANCARD"));
		}
		else if (null == m_selectFeedCardMap || m_selectFeedCardMap.Count <= 0)
		{
			m_popup = m_game.getUI().showScreenOver(UIScreenFactory.NOTICE_POPUP) as InfoPopup;
			m_popup.showIcon(false);
			((BasePopup)m_popup).setContent(Localization.getString("TXT_CARD_CHOOSEFEEDCARD"));
		}
		else
		{
			Wallet wallet = m_game.user.wallet;
			if (wallet.igc < m_moneyCost)
			{
				m_popup = m_game.getUI().showScreenOver(UIScreenFactory.NOTICE_POPUP) as InfoPopup;
				m_popup.showIcon(false);
				((BasePopup)m_popup).setContent(Localization.getString("TXT_ERROR_NOCOINS"));
			}
			else
			{
				Hashtable data = BaseService.apiData;
				// apiData is shared with other screens and services, so it is cleared before the
				// three training inputs are written. The game state reads them and later puts
				// "trainedCard" back for update to find.
				data.Clear();
				data["cardOne"] = m_selectCard;
				data["feedCardMap"] = m_selectFeedCardMap;
				data["withWish"] = m_withWish;
				m_game.handleMessage(0, GameState.TRAIN_CARD);
			}
		}
	}

	private void chooseFeedCard(UIButton p_button)
	{
		// Ignored until a card to train exists, since candidates and cost depend on it.
		if (!(null == m_selectCard) && m_clickFeedCardNum == 0)
		{
			string baseViewName = "feedCard";
			string btnString = "Btn";
			string name = ((UIElement)p_button).name;
			// Reads the single character after "feedCard" in the view name, so both "feedCard3Btn"
			// and "feedCard3" give slot 3. This works only because slots run from 1 to 6.
			int slot = int.Parse(name.Substring(name.IndexOf(baseViewName) + baseViewName.Length, 1));
			m_clickFeedCardNum = slot;
			this.popupChooseFeedCard();
		}
	}

	private void chooseCardFinished(Hashtable p_selectCard)
	{
		if (p_selectCard.Count > 0)
		{
			object key;
			IEnumerator keyEnumerator = UnityRuntimeServices.GetEnumerator(p_selectCard.Keys);
			// Keeps the last key seen; with the popup limited to one choice that is the only key.
			while (keyEnumerator.MoveNext())
			{
				key = keyEnumerator.Current;
				m_selectCard = key as Card;
			}
			m_firstCard.assignCard(m_selectCard);
			if (null != m_selectPanel && m_selectPanel.visible)
			{
				m_selectPanel.setCard(m_selectCard as PlayerCard);
			}
			// A null result card makes refreshResult show only the chosen card's totals and blank
			// gain labels.
			this.refreshResult((PlayerCard)m_selectCard, null);
			m_flipped.Clear();
			m_firstCardBtn.visible = false;
			// Feed cards chosen for the previous card are dropped, and the slots and preview are
			// redrawn empty.
			m_selectFeedCardMap = new Hashtable();
			this.refreshFeedCards();
		}
	}

	private void chooseFeedCardFinished(Hashtable p_selectCard)
	{
		m_selectFeedCardMap = p_selectCard;
		this.refreshFeedCards();
	}

	private void refreshFeedCards()
	{
		int gainedExp = 0;
		int cost = 0;
		if (null != m_selectFeedCardMap)
		{
			int slot = 1;
			string baseViewName = "feedCard";
			string btnString = "Btn";
			string imgString = "addImage";
			UIButton btn = null;
			UICard border = null;
			UIImage addImage = null;
			IEnumerator keyEnumerator = UnityRuntimeServices.GetEnumerator(m_selectFeedCardMap.Keys);
			while (keyEnumerator.MoveNext())
			{
				object key = keyEnumerator.Current;
				if (!(key is Card))
				{
					key = RuntimeServices.Coerce(key, typeof(Card));
				}
				Card fCard = (Card)key;
				// Slots are filled in the table's enumeration order, and no more than six cards
				// are placed.
				if (slot > 6)
				{
					break;
				}
				btn = (UIButton)getView(baseViewName + slot + btnString);
				border = (UICard)getView(baseViewName + slot);
				btn.visible = false;
				border.visible = true;
				border.assignCard(fCard);
				UnityRuntimeServices.Update(keyEnumerator, fCard);
				gainedExp += fCard.trainingExp;
				UnityRuntimeServices.Update(keyEnumerator, fCard);
				// Each feed card adds the trained card's trainingCost, not its own: three feed
				// cards with a trainingCost of 100 cost 300.
				cost += m_selectCard.trainingCost;
				slot++;
			}
			// Slots left over show the empty add button; the add image appears only once a card to
			// train is chosen.
			for (; slot <= 6; slot++)
			{
				btn = (UIButton)getView(baseViewName + slot + btnString);
				border = (UICard)getView(baseViewName + slot);
				addImage = (UIImage)getView(imgString + slot);
				btn.visible = true;
				border.visible = false;
				if (null != m_selectCard)
				{
					addImage.visible = true;
				}
			}
		}
		PlayerCard target = m_selectCard as PlayerCard;
		if (null == target)
		{
			return;
		}
		if (m_withWish)
		{
			// Example: two feed cards with trainingExp 50 give 100, or 200 with the wish.
			gainedExp *= 2;
		}
		int level = target.level;
		// expectedExp is the experience the card would have after training. It is compared against the
		// total experience needed for the next level, so the bar's target is always exactly one
		// level up, even when the gain would span several levels.
		int expectedExp = target.exp + gainedExp;
		int playerTotalExpToReach = CardConstants.instance().getPlayerTotalExpToReach(level + 1);
		m_levelBar.setExp(target.exp, playerTotalExpToReach);
		m_levelBar.expectExp = expectedExp;
		m_moneyLabel.text = RuntimeServices.op_Addition(cost, string.Empty);
		m_moneyCost = cost;
		m_addExpLabel.text = RuntimeServices.op_Addition(gainedExp, string.Empty);
		m_needExpLabel.text = RuntimeServices.op_Addition(playerTotalExpToReach - expectedExp, string.Empty);
		// Example: exp 400, gain 200 and 500 needed would show -100, so the label is clamped to
		// "0".
		if (expectedExp > playerTotalExpToReach)
		{
			m_needExpLabel.text = "0";
		}
		// At maximum level the bar is drawn full and nothing further is needed.
		if (target.level >= target.maxLevel)
		{
			m_levelBar.setExp(target.exp, target.exp);
			m_needExpLabel.text = "0";
		}
	}

	private void trainFinished()
	{
		// Rebuilds the eligible list from the user's current deck and lineup before the result is
		// shown.
		refreshCards();
		// The old selection and the trained card are compared to show stat gains; only then does
		// the trained card become the selection.
		this.refreshResult((PlayerCard)m_selectCard, (PlayerCard)(object)m_trainedCard);
		m_selectCard = m_trainedCard;
		// Emptying the feed table makes refreshFeedCards draw six empty slots with zero gain and
		// cost.
		m_selectFeedCardMap.Clear();
		this.refreshFeedCards();
		Wallet wallet = m_game.user.wallet;
		m_coins.tickToValue(wallet.igc);
	}

	/// <summary>
	/// Stat labels show p_card's totals. When p_resultCard is given, p_card must also be non-null,
	/// because its base stats are read to work out the gains.
	/// </summary>
	private void refreshResult(PlayerCard p_card, PlayerCard p_resultCard)
	{
		string strShoot = string.Empty;
		string strDefense = string.Empty;
		string strDunk = string.Empty;
		string strRebound = string.Empty;
		string strPass = string.Empty;
		string strAwareness = string.Empty;
		string strSpeed = string.Empty;
		if (!(null == p_card))
		{
			m_levelLabel.text = RuntimeServices.op_Addition("Lv ", p_card.level);
			m_nameLabel.text = p_card.name;
			strShoot = RuntimeServices.op_Addition(strShoot, p_card.totalShoot);
			strDefense = RuntimeServices.op_Addition(strDefense, p_card.totalDefense);
			strDunk = RuntimeServices.op_Addition(strDunk, p_card.totalDunk);
			strRebound = RuntimeServices.op_Addition(strRebound, p_card.totalRebound);
			strPass = RuntimeServices.op_Addition(strPass, p_card.totalPass);
			strAwareness = RuntimeServices.op_Addition(strAwareness, p_card.totalAwareness);
			strSpeed = RuntimeServices.op_Addition(strSpeed, p_card.totalSpeed);
		}
		else
		{
			m_levelLabel.text = string.Empty;
			m_nameLabel.text = string.Empty;
		}
		m_shootLabel.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(Localization.getString("TXT_CARD_SHOOT"), "  "), strShoot);
		m_defenseLabel.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(Localization.getString("TXT_CARD_DEFENSE"), "  "), strDefense);
		m_dunkLabel.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(Localization.getString("TXT_CARD_DUNK"), "  "), strDunk);
		m_reboundLabel.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(Localization.getString("TXT_CARD_REBOUND"), "  "), strRebound);
		m_passLabel.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(Localization.getString("TXT_CARD_PASS"), "  "), strPass);
		m_awarenessLabel.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(Localization.getString("TXT_CARD_AWARENESS"), "  "), strAwareness);
		m_speedLabel.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(Localization.getString("TXT_CARD_SPEED"), "  "), strSpeed);
		string strShootAdd = string.Empty;
		string strDefenseAdd = string.Empty;
		string strDunkAdd = string.Empty;
		string strReboundAdd = string.Empty;
		string strPassAdd = string.Empty;
		string strAwarenessAdd = string.Empty;
		string strSpeedAdd = string.Empty;
		if (!(null == p_resultCard))
		{
			m_levelLabel.text = RuntimeServices.op_Addition("Lv ", p_resultCard.level);
			m_nameLabel.text = p_resultCard.name;
			// A gain is shown only when the result's base stat is higher: shoot 60 to 63 gives
			// "+3", while no change or a drop leaves the label empty.
			strShootAdd = RuntimeServices.op_Addition(strShootAdd, (p_resultCard.shoot <= p_card.shoot) ? string.Empty : RuntimeServices.op_Addition("+", p_resultCard.shoot - p_card.shoot));
			strDefenseAdd = RuntimeServices.op_Addition(strDefenseAdd, (p_resultCard.defense <= p_card.defense) ? string.Empty : RuntimeServices.op_Addition("+", p_resultCard.defense - p_card.defense));
			strDunkAdd = RuntimeServices.op_Addition(strDunkAdd, (p_resultCard.dunk <= p_card.dunk) ? string.Empty : RuntimeServices.op_Addition("+", p_resultCard.dunk - p_card.dunk));
			strReboundAdd = RuntimeServices.op_Addition(strReboundAdd, (p_resultCard.rebound <= p_card.rebound) ? string.Empty : RuntimeServices.op_Addition("+", p_resultCard.rebound - p_card.rebound));
			strPassAdd = RuntimeServices.op_Addition(strPassAdd, (p_resultCard.pass <= p_card.pass) ? string.Empty : RuntimeServices.op_Addition("+", p_resultCard.pass - p_card.pass));
			strAwarenessAdd = RuntimeServices.op_Addition(strAwarenessAdd, (p_resultCard.awareness <= p_card.awareness) ? string.Empty : RuntimeServices.op_Addition("+", p_resultCard.awareness - p_card.awareness));
			strSpeedAdd = RuntimeServices.op_Addition(strSpeedAdd, (p_resultCard.speed <= p_card.speed) ? string.Empty : RuntimeServices.op_Addition("+", p_resultCard.speed - p_card.speed));
		}
		m_shootAddLabel.text = strShootAdd;
		m_defenseAddLabel.text = strDefenseAdd;
		m_dunkAddLabel.text = strDunkAdd;
		m_reboundAddLabel.text = strReboundAdd;
		m_passAddLabel.text = strPassAdd;
		m_awarenessAddLabel.text = strAwarenessAdd;
		m_speedAddLabel.text = strSpeedAdd;
		// The rest applies only after training: the first card, bar and labels switch to the
		// result, with expected experience and cost reset to 0.
		PlayerCard card = p_resultCard;
		if (null == card)
		{
			return;
		}
		m_firstCard.assignCard(card);
		int level = card.level;
		int playerTotalExpToReach = CardConstants.instance().getPlayerTotalExpToReach(level + 1);
		m_levelBar.expectExp = 0;
		m_levelBar.setExp(card.exp, playerTotalExpToReach);
		m_moneyLabel.text = RuntimeServices.op_Addition(0, string.Empty);
		m_moneyCost = 0;
		m_addExpLabel.text = RuntimeServices.op_Addition(0, string.Empty);
		m_needExpLabel.text = RuntimeServices.op_Addition(playerTotalExpToReach - card.exp, string.Empty);
		if (card.exp > playerTotalExpToReach)
		{
			m_needExpLabel.text = "0";
		}
		if (card.level >= card.maxLevel)
		{
			m_levelBar.setExp(card.exp, card.exp);
			m_needExpLabel.text = "0";
		}
		if (null != m_selectPanel && m_selectPanel.visible)
		{
			m_selectPanel.setCard(card);
		}
	}

	private void toStore()
	{
		// The store category is written into the freshly cleared shared table before the state
		// change, so the store screen can read it.
		BaseService.apiData.Clear();
		BaseService.apiData["storeCategory"] = 12;
		m_game.handleMessage(0, GameState.GOTO_STORE);
	}

	public virtual void refreshCards()
	{
		m_cards.Clear();
		Array deckCards = m_game.user.deckCards;
		Array lineup = m_game.user.lineup;
		PlayerCard temp = null;
		Card card;
		IEnumerator deckEnumerator = UnityRuntimeServices.GetEnumerator(deckCards);
		while (deckEnumerator.MoveNext())
		{
			object deckEntry = deckEnumerator.Current;
			if (!(deckEntry is Card))
			{
				deckEntry = RuntimeServices.Coerce(deckEntry, typeof(Card));
			}
			card = (Card)deckEntry;
			temp = card as PlayerCard;
			UnityRuntimeServices.Update(deckEnumerator, card);
			// Eligible cards are PlayerCards of type 4 that are still below their maximum level.
			if (!(null == temp) && 4 == temp.type && temp.level < temp.maxLevel)
			{
				m_cards.Add(card);
				UnityRuntimeServices.Update(deckEnumerator, card);
			}
		}
		// Deck cards are sorted with mode 0, and lineup cards are then placed ahead of them in
		// lineup order.
		m_cards = m_game.user.deck.sortDeck(m_cards, 0);
		Array newCards = new Array();
		Card card2;
		IEnumerator lineupEnumerator = UnityRuntimeServices.GetEnumerator(lineup);
		while (lineupEnumerator.MoveNext())
		{
			object lineupEntry = lineupEnumerator.Current;
			if (!(lineupEntry is Card))
			{
				lineupEntry = RuntimeServices.Coerce(lineupEntry, typeof(Card));
			}
			card2 = (Card)lineupEntry;
			temp = card2 as PlayerCard;
			UnityRuntimeServices.Update(lineupEnumerator, card2);
			if (!(null == temp) && 4 == temp.type && temp.level < temp.maxLevel)
			{
				newCards.Add(card2);
				UnityRuntimeServices.Update(lineupEnumerator, card2);
			}
		}
		m_cards = newCards.Concat(m_cards);
	}

	public override void update()
	{
		base.update();
		// Polled every frame: a Card under "trainedCard" marks training as finished. Clearing
		// apiData afterwards keeps the same result from being handled twice.
		Card card = BaseService.apiData["trainedCard"] as Card;
		if (!(null == card))
		{
			m_trainedCard = card;
			this.trainFinished();
			BaseService.apiData.Clear();
		}
	}

	public override void dispose()
	{
		// Releases the screen's references after the base cleanup; the screen is not used again
		// after this call.
		base.dispose();
		m_trainedCard = null;
		m_selectFeedCardMap = null;
		m_selectCard = null;
		m_cards = null;
		m_flipped = null;
		m_levelLabel = null;
		m_nameLabel = null;
		m_shootLabel = null;
		m_shootAddLabel = null;
		m_defenseLabel = null;
		m_defenseAddLabel = null;
		m_dunkLabel = null;
		m_dunkAddLabel = null;
		m_reboundLabel = null;
		m_reboundAddLabel = null;
		m_passLabel = null;
		m_passAddLabel = null;
		m_awarenessLabel = null;
		m_awarenessAddLabel = null;
		m_speedLabel = null;
		m_speedAddLabel = null;
		m_addExpLabel = null;
		m_needExpLabel = null;
		m_selectPanel = null;
		m_firstCard = null;
		m_firstCardBtn = null;
		m_trainedCard = null;
		m_wishBtn = null;
		m_checkBoxYes = null;
		m_moneyLabel = null;
		m_levelBar = null;
	}
}
