/*
 * Lets the user pick cards from their deck and sell them. `populateData` sorts the deck with mode
 * 1 into a swipe list, which calls `drawDeck` for each fixed slot view named "i,j". Because those
 * views show whichever card lands in them, per-card state lives in `m_selected` and `m_flipped`.
 * Each click toggles a card's selection and recomputes the count and sell value, and any selection
 * arms the sell button. Selling puts the cards into the deck's `apiData` and sends SELL_CARD.
 * `sellFinished` then reports success, clears the selection and redraws the list.
 */
using UnityEngine;
using System;
using System.Collections;
using MiniJSON;

[Serializable]
public class SellCardScreenV2 : UIEADBarWindow
{

	private bool m_isDeck;
	/// <summary>
	/// Set when a sale is sent; `sellFinished` does nothing unless it is set.
	/// </summary>
	private bool m_afterSell;
	protected UISwipeList m_pageTable;
	protected UILabel m_deckSpace;
	protected UILabel m_cardNumber;
	protected UILabel m_moneyCount;
	protected UIButton m_sellButton;
	protected Hashtable m_flipped;
	/// <summary>
	/// Card to true. Membership is tested with `null != m_selected[card]`.
	/// </summary>
	protected Hashtable m_selected;
	private UnityScript.Lang.Array m_cards;

	public SellCardScreenV2(Game p_game) : base(p_game)
	{
		m_flipped = new Hashtable();
		m_selected = new Hashtable();
		m_cards = new UnityScript.Lang.Array();
		parseFile("UIData/SellCardScreenV2");
		name = "SellCardScreenV2";
		_setupLocal();
		_addListener();
		populateData();
	}

	private void _setupLocal()
	{
		m_coins = new CoinCount(getView("coins") as UILabel);
		m_diamonds = new CoinCount(getView("diamonds") as UILabel);
		addElement(m_coins);
		addElement(m_diamonds);
		m_pageTable = getView("swipelist") as UISwipeList;
		m_deckSpace = getView("deckSpace") as UILabel;
		m_cardNumber = getView("cardNumber") as UILabel;
		m_moneyCount = getView("moneyCount") as UILabel;
		m_sellButton = getView("sellButton") as UIButton;
		m_pageTable.callback = drawDeck;
		Deck deck = (m_game.user as User).deck;
		// Deck space label reads count/capacity after the localized prefix.
		int i = deck.deck.length;
		int j = deck.size;
		var st = Localization.getString("TXT_LABEL_DESKSPACE") + i + "/" + j;
		m_deckSpace.text = st;
		Wallet wallet = (m_game.user as User).wallet;
		if(null != m_diamonds)
		{
			m_diamonds.value = wallet.diamond;
			m_diamonds.tickToValue(wallet.diamond);
		}
		if(null != m_coins)
		{
			m_coins.value = wallet.igc;
		}
		m_afterSell = false;
		addReturnCallback(toCardContorl);
	}
	protected virtual void _addListener()
	{
		// Every slot view "cardBackground.i,j" gets flip, mid-flip and click handlers.
		for(int i = 0; i < m_pageTable.numHitTargets; i++)
		{
			for(int j = 0; j < m_pageTable.numItems; j++)
			{
				CardFlip cb = m_pageTable.getView("cardBackground." + i + "," + j) as CardFlip;
				cb.addSwipeCallback(flipCard);
				cb.midFlip = showStatDeck;
				cb.addClickCallback(selectCard);
			}
		}
	}

	protected virtual void onClickSellButton(UIButton p_button)
	{
		Card card = null;
		// Rebuilt from the current selection on each press.
		m_cards = new UnityScript.Lang.Array();
		var needToWarn = false;
		foreach(object key in m_selected.Keys)
		{
			card = key as Card;
			m_cards.push(card);
			// A card of tier 3 or higher asks for confirmation first, and `sellCards` then runs as
			// the confirm callback.
			if(card.tier >= 3) needToWarn = true;
		}
		if(needToWarn)
		{
			var alert = m_game.getUI().showScreenOver(UIScreenFactory.CONFIRM_POPUP) as ConfirmPopup;
			alert.setText(Localization.getString("TXT_LABEL_HASHIGHTIER"));
			alert.addCallback(sellCards);
		}else
		{
			sellCards();
		}
	}
	private void sellCards()
	{
		m_afterSell = true;
		// Stays disabled until `sellFinished` re-enables it.
		m_sellButton.enabled = false;
		var data = (m_game.user as User).deck.apiData;
		// The shared table is cleared so that only the sellCards entry reaches the SELL_CARD
		// handler.
		data.Clear();
		data["sellCards"] = m_cards;
		m_game.handleMessage(0, GameState.SELL_CARD);
	}

	protected virtual void flipCard(UIButton p_button)
	{
		int index = m_pageTable.getIndex(p_button);
		var card = m_pageTable.getDataByIndex(index) as Card;
		if(4 != card.type) return;
		var button = p_button as CardFlip;
		if(null != button)
		{
			button.flip();
		}
	}
	protected virtual void showStatDeck(UIButton p_button)
	{
		// The last three characters of the name are "i,j" with single digits, so
		// "cardBackground.1,4" gives `tier` 1 and `pos` 4.
		string key = p_button.name.Substring(p_button.name.Length - 3);
		int tier = int.Parse(key.Substring(0, 1));
		int pos = int.Parse(key.Substring(2, 1));
		int index = m_pageTable.getIndex(p_button);
		var card = m_pageTable.getDataByIndex(index) as PlayerCard;
		if(null == card) return;
		var isNew = (m_game.user as User).deck.checkNewCard(card);
		UIImage img = m_pageTable.getView("new." + tier + "," + pos) as UIImage;
		UIImage img2 = m_pageTable.getView("chose." + tier + "," + pos) as UIImage;
		
		AttributePanel ap = null;
		ap = p_button.getChildAt(p_button.numChildren - 1) as AttributePanel;
		// While a panel shows, the new and chosen badges for that slot are hidden. On a toggle,
		// each badge returns only if the panel is hidden and the card is new or selected.
		if(null == ap && null != card)
		{
			ap = new AttributePanel("UIData/AttributePanel250x350");
			ap.setCard(card as PlayerCard);
			ap.scale = 0.62f;
			ap.visible = true;
			m_flipped[card] = true;
			img.visible = false;
			img2.visible = false;
			p_button.addElement(ap);
			refreshPosition();
		}else if(null != card)
		{
			ap.setCard(card as PlayerCard);
			ap.visible = !ap.visible;
			m_flipped[card] = ap.visible;
			img.visible = !ap.visible && isNew;
			img2.visible = !ap.visible && null != m_selected[card];
		}else if(null != ap)
		{
			ap.visible = false;
			img.visible = isNew;
			m_flipped[card] = ap.visible;
			img.visible = !ap.visible && isNew;
			img2.visible = null != m_selected[card];
		}
	}
	protected virtual void selectCard(UIButton p_button)
	{
		int numSelectCard = m_selected.Count;
		int index = m_pageTable.getIndex(p_button);
		var card = m_pageTable.getDataByIndex(index) as Card;
		string key = p_button.name.Substring(p_button.name.Length - 3);
		UIImage img = m_pageTable.getView("chose." + key) as UIImage;
		UICard item = m_pageTable.getView("cardBackground." + key) as UICard;
		// A second click on a selected card deselects it.
		if(null != m_selected[card])
		{
			m_selected.Remove(card);
			img.visible = false;
		}else
		{
			m_selected[card] = true;
			img.visible = true;
		}
		// A hidden slot never shows the chosen badge.
		if(null != item && !item.visible) img.visible = false;
		Card cds = null;
		int nIgc = 0;
		int itemNum = 0;
		// Count and total sell value are recomputed from the whole selection, not updated
		// incrementally.
		foreach(object key1 in m_selected.Keys)
		{
			cds = key1 as Card;
			nIgc += CardConstants.instance().getSellValue(cds);
			itemNum++;
		}
		int cIgc = (m_game.user as User).wallet.igc;
		int mIgc = (m_game.user as User).wallet.maxCoins;
		// Wallet coins plus the sale value may not exceed `maxCoins`. With 900 coins, a cap of
		// 1000 and a selection worth 150, the total of 1050 shows an error. The clicked card is
		// then removed if selected, and the count and value are reduced by one card and its sell
		// value.
		if(cIgc + nIgc > mIgc)
		{
			var succPopup = m_game.getUI().showScreenOver(UIScreenFactory.ERROR_POPUP) as ErrorPopup2;
			succPopup.setContent(Localization.getString("TXT_POPUP_MAXGOLD"));
			if(null != m_selected[card])
			{
				m_selected.Remove(card);
				img.visible = false;
			}
			itemNum--;
			nIgc -= CardConstants.instance().getSellValue(card);
		}
		m_cardNumber.text = "" + itemNum;
		m_moneyCount.text = "" + nIgc;
		// Callbacks are wiped before adding, so the button has exactly one sell handler. With
		// nothing selected, it gets the gray skin and no handler.
		if(itemNum > 0)
		{
			m_sellButton.normalState = "Match/start_btn";
			m_sellButton.overState = "Match/start_btn_hover";
			m_sellButton.downState = "Match/start_btn_hover";
			m_sellButton.wipeCallbacks();
			m_sellButton.addClickCallback(onClickSellButton);
		}else
		{
			m_sellButton.normalState = "Mission/V2/btn_gray";
			m_sellButton.overState = "Mission/V2/btn_gray";
			m_sellButton.downState = "Mission/V2/btn_gray";
			m_sellButton.wipeCallbacks();
		}
	}
	private void toCardContorl()
	{
		m_game.handleMessage(0, GameState.GOTO_CARDCONTROL);
		dispose();
	}

	protected virtual void populateData()
	{
		var deck = (m_game.user as User).deck;
		UnityScript.Lang.Array trueDeck = deck.deck;
		// New data invalidates the card keys, so selection and flip states are cleared before
		// redrawing.
		UnityScript.Lang.Array displayArray = deck.sortDeck(trueDeck, 1);
		m_pageTable.data = displayArray;
		m_selected.Clear();
		m_flipped.Clear();
		m_pageTable.reset();
		m_pageTable.draw();
	}

	protected virtual void drawDeck(object p_data, int p_index, int p_draw)
	{
		Card card = p_data as Card;
		// Matches the "i,j" suffix of the slot's view names.
		string key =  "" + p_index + "," + p_draw;
		if(null == card) return;
		UICard item = m_pageTable.getView("cardBackground." + key) as UICard;

		AttributePanel cc = null;
		cc = item.getChildAt(item.numChildren - 1) as AttributePanel;
		
		Deck deck = (m_game.user as User).deck;
		bool isNew = deck.checkNewCard(card);
		UIImage img = m_pageTable.getView(key.Insert(0, "new.")) as UIImage;
		img.visible = isNew;
		UIImage img2 = m_pageTable.getView(key.Insert(0, "chose.")) as UIImage;
		img2.visible = null != m_selected[card];
		bool showBack = false;
		item.assignCard(card, showBack);
		if(card.type == 4)
		{
			if(null == cc) return;
			// The panel's visibility is restored from `m_flipped`, and the new badge stays hidden
			// while the panel shows.
			if(null != m_flipped[card])
			{
				cc.setCard(card as PlayerCard);
				bool flipped = bool.Parse(m_flipped[card].ToString());
				cc.visible = flipped;
				img.visible = !flipped && isNew;
			}else
			{
				cc.visible = false;
			}
		}else
		{
			// Other card types hide any panel left in this slot by an earlier card.
			if(null != cc) cc.visible = false;
		}
	}
	protected virtual void updateDeckSize()
	{
		Deck deck = (m_game.user as User).deck;
		int i = deck.deck.length;
		int j = deck.size;
		var st = Localization.getString("TXT_LABEL_DESKSPACE") + i + "/" + j;
		m_deckSpace.text = st;
	}

	protected virtual void unselectAll()
	{
		for(int i = 0; i < m_pageTable.numHitTargets; i++)
		{
			for(int j = 0; j < m_pageTable.numItems; j++)
			{
				string key =  "" + i + "," + j;
				UIImage img = m_pageTable.getView("chose." + key) as UIImage;
				img.visible = false;
			}
		}
		m_selected.Clear();
		updateDeckSize();
	}

	public virtual void sellFinished()
	{
		// Ignores calls that do not follow a `sellCards`.
		if(!m_afterSell) return;
		m_afterSell = false;
		var succPopup = m_game.getUI().showScreenOver(UIScreenFactory.NOTICE_POPUP) as InfoPopup;
		var str = Localization.getString("TXT_LABEL_SELLSUCCESS");
		succPopup.setContent(str);
		m_sellButton.enabled = true;
		m_sellButton.normalState = "Mission/V2/btn_gray";
		m_sellButton.overState = "Mission/V2/btn_gray";
		m_sellButton.downState = "Mission/V2/btn_gray";
		m_sellButton.wipeCallbacks();
		// Coins animate to the wallet's new amount.
		m_coins.tickToValue((m_game.user as User).wallet.igc);
		m_cardNumber.text = "" + 0;
		m_moneyCount.text = "" + 0;
		// Hides every chosen badge, empties the selection and refreshes the deck space label
		// before the list is redrawn from the updated deck.
		unselectAll();
		var deck = (m_game.user as User).deck;
		UnityScript.Lang.Array trueDeck = deck.deck;
		UnityScript.Lang.Array displayArray = deck.sortDeck(trueDeck, 1);
		m_pageTable.data = displayArray;
		m_pageTable.reset();
		m_pageTable.draw();
	}

	public override void dispose()
	{
		base.dispose();
		m_pageTable = null;
		m_deckSpace = null;
		m_cardNumber = null;
		m_moneyCount = null;
		m_sellButton = null;
		m_flipped = null;
		m_selected = null;
		m_cards = null;
	}
}
