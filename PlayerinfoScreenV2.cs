/*
 * Shows one chosen card and its stats in three blocks, one per stat type. Clicking the card or the
 * choose button either opens the card popup from the cached list or, on first use, sends
 * GET_PLAYER to the game. `update` then picks the reply out of the shared `BaseService.apiData`
 * and opens the popup. Closing the popup with a selection shows that card, hides the choose button
 * and requests its stats. `onGetInfo` draws each returned entry. Return goes to card control and
 * disposes the screen.
 */
using System;
using System.Collections;
using UnityEngine;
using MiniJSON;

[Serializable]
public class PlayerInfoScreenV2 : UIWindowWithBar
{
	private PlayerStatsVo m_statVo;
	private UnityScript.Lang.Array m_stats;
	/// <summary>
	/// Blocks repeat clicks while the list request or the popup is pending; `onClickChoose` clears
	/// it and `popupChooseCard` sets it again.
	/// </summary>
	private bool m_canClick;
	private UnityScript.Lang.Array m_cards;
	private Card m_selectCard;
	/// <summary>
	/// Card to bool: whether that card's attribute panel is showing.
	/// </summary>
	protected Hashtable m_flipped;
	private UICard m_card;
	private UIButton m_cardChooseBtn;

	public PlayerInfoScreenV2(Game p_game) : base(p_game)
	{
		m_canClick = true;
		m_flipped = new Hashtable();
		parseFile("UIData/PlayerInfoScreenV2");
		name = "PlayerInfoScreenV2";
		_setupLocal();
	}

	public override void update()
	{
		base.update();
		// The card list arrives asynchronously, so it is polled here on each update.
		var cards = BaseService.apiData["cards"] as UnityScript.Lang.Array;
		if(null != cards)
		{
			m_cards = cards;
			popupChooseCard();
			// The whole shared table is cleared so the same reply does not reopen the popup on the
			// next update.
			BaseService.apiData.Clear();
		}
	}

	private void _setupLocal()
	{
		m_card = getView("cardBackground") as UICard;
		m_cardChooseBtn = getView("cardChooseBtn") as UIButton;
		m_card.addClickCallback(onClickChoose);
		m_card.addSwipeCallback(flipCard);
		m_card.midFlip = showStatDeck;
		m_cardChooseBtn.addClickCallback(onClickChoose);
		m_card.showMedals = false;
		m_statVo = new PlayerStatsVo();
		addReturnCallback(toCardContorl);
	}

	private void onClickChoose(UIButton p_button)
	{
		if(m_canClick)
		{
			m_canClick = false;
			// A null list means it has not been fetched yet; the reply comes back through
			// `update`, not through this call.
			if(null == m_cards)
			{
				m_game.handleMessage(0, GameState.GET_PLAYER);	
			}else
			{
				popupChooseCard();
			}
		}
	}

	private void popupChooseCard()
	{
		m_canClick = true;
		UnityScript.Lang.Array finalSortDeck = new UnityScript.Lang.Array();
		UnityScript.Lang.Array sortDeck = new UnityScript.Lang.Array();
		// Cards with cardState 1 keep their order and go first, and the rest are sorted with mode
		// 0 and appended: [A(1), B, C(1)] becomes [A, C, sorted(B)].
		foreach(Card card in m_cards)
		{
			if(1 == card.cardState)
			{
				finalSortDeck.Add(card);
			}else
			{
				sortDeck.Add(card);
			}
		}
		sortDeck = (m_game.user as User).deck.sortDeck(sortDeck, 0);
		m_cards = finalSortDeck.Concat(sortDeck);
		var pop = (m_game.getUI().showScreenOver(UIScreenFactory.CHOOSE_CARD_POPUP) as ChooseCardPopup);
		Hashtable cardList = new Hashtable();
		// The previously chosen card is passed in as already selected.
		if(null != m_selectCard)
		{
			cardList[m_selectCard] = true;
		}
		pop.addCloseCallback(chooseFinished);
		pop.populateData(m_cards, cardList, 1);
	}

	private void toCardContorl()
	{
		m_game.handleMessage(0, GameState.GOTO_CARDCONTROL);
		dispose();
	}

	private void chooseFinished(Hashtable p_selectCard)
	{
		if(p_selectCard.Count > 0)
		{
			// Only one card is kept; with several keys, the last one enumerated wins.
			foreach(object card in p_selectCard.Keys)
			{
				m_selectCard = card as Card;
			}
			m_card.assignCard(m_selectCard);
			// Flip states belong to the card shown before, so they are dropped, and its open
			// attribute panel is closed.
			m_flipped.Clear();
			// The attribute panel, if any, is expected to be the card view's last child.
			var ap = m_card.getChildAt(m_card.numChildren - 1) as AttributePanel;
			if(null != ap) ap.visible = false;
			m_cardChooseBtn.visible = false;
			showCard(m_selectCard);
		}else
		{
			m_selectCard = null;
		}
	}

	protected virtual void flipCard(UIButton p_button)
	{
		if(null == m_selectCard) return;
		var card = m_selectCard;
		// Only type 4 cards can be flipped.
		if(4 != card.type) return;
		var button = p_button as CardFlip;
		if(null != button)
		{
			button.flip();
		}
	}

	protected virtual void showStatDeck(UIButton p_button)
	{
		if(null == m_selectCard) return;
		var card = m_selectCard as PlayerCard;
		if(null == card) return;

		AttributePanel ap = null;
		// The panel is created on the first mid-flip and added as the last child. Later mid-flips
		// only toggle its visibility and record it in `m_flipped`.
		ap = p_button.getChildAt(p_button.numChildren - 1) as AttributePanel;
		if(null == ap && null != card)
		{
			ap = new AttributePanel("UIData/AttributePanel250x350");
			ap.setCard(m_selectCard as PlayerCard);
			ap.visible = true;
			m_flipped[card] = true;
			p_button.addElement(ap);
			refreshPosition();
		}else if(null != card)
		{
			ap.setCard(m_selectCard as PlayerCard);
			ap.visible = !ap.visible;
			m_flipped[card] = ap.visible;
		}else if(null != ap)
		{
			ap.visible = false;
			m_flipped[card] = ap.visible;
		}
	}

	protected virtual void showCard(Card p_card)
	{
		int i = 0;
		// Types 1 to 3 are drawn with zero games first, which blanks every block before the
		// asynchronous reply arrives.
		while(i < 3)
		{
			m_statVo.reset();
			m_statVo.type = i + 1;
			m_statVo.games = 0;
			drawStats(m_statVo);
			i++;
		}
		int cardId = p_card.id;
		var parameters = new Hashtable();
		parameters["userCardId"] = cardId;
		ServiceLayer.getService().getPlayerStats(parameters, onGetInfo);
	}
	protected virtual void onGetInfo(string p_string)
	{
		var data = MiniJSON.MiniJSON.jsonDecode(p_string) as Hashtable;
		var response = data["jsonResponse"] as Hashtable;
		UnityScript.Lang.Array reArray = (response["response"] as ArrayList).ToArray();
		int code = int.Parse(response["statusCode"].ToString());
		var st = m_statVo;
		Hashtable statsHt = null;
		// Every entry is deserialized into the same shared `m_statVo`, and its type picks the
		// label block it is drawn into.
		for(int i=0; i<reArray.length; i++)
		{
			statsHt = reArray[i] as Hashtable;
			st.deserialize(statsHt);
			drawStats(st);
		}
	}
	protected virtual void drawStats(PlayerStatsVo p_stats)
	{

		// Labels are found by prefix plus the type's suffix from `PlayerStatsVo.TYPES`, e.g.
		// "PTSof" + suffix.
		string subfix = (string)PlayerStatsVo.TYPES[p_stats.type];
		UILabel gLabel = getView(("Gof" + subfix)) as UILabel;
		UILabel ppLable = getView(("PPGof" + subfix)) as UILabel;
		UILabel apLable = getView(("APGof" + subfix)) as UILabel;
		UILabel rpLable = getView(("RPGof" + subfix)) as UILabel;
		UILabel fLabel = getView(("FG%of" + subfix)) as UILabel;
		UILabel tLabel = getView(("3P%of" + subfix)) as UILabel;
		UILabel bpLabel = getView(("BPGof" + subfix)) as UILabel;
		UILabel spLabel = getView(("SPGof" + subfix)) as UILabel;
		UILabel ptsLabel = getView(("PTSof" + subfix)) as UILabel;
		UILabel astLabel = getView(("ASTof" + subfix)) as UILabel;
		UILabel rebLabel = getView(("REBof" + subfix)) as UILabel;
		UILabel fmaLabel = getView(("FGM&Aof" + subfix)) as UILabel;
		UILabel tmaLabel = getView(("3PM&Aof" + subfix)) as UILabel;
		UILabel blkLabel = getView(("BLKof" + subfix)) as UILabel;
		UILabel stlLabel = getView(("STLof" + subfix)) as UILabel;

		gLabel.text = "" + p_stats.games;
		// Per-game averages have one decimal: 45 points over 3 games gives "15.0". A zero total
		// prints "0.0" without dividing.
		ppLable.text = (p_stats.pts != 0)? (p_stats.pts * 1f / (p_stats.games * 1f)).ToString("f1") : "0.0";
		apLable.text = (p_stats.assist != 0)? (p_stats.assist * 1f / (p_stats.games * 1f)).ToString("f1") : "0.0";
		rpLable.text = (p_stats.oRebound + p_stats.dRebound != 0)? ((p_stats.oRebound + p_stats.dRebound) * 1f / (p_stats.games * 1f)).ToString("f1") : "0.0";
		float tp;
		// Ratio of made to attempted, shown as a percentage: 7 of 14 gives 0.5, which is shown as
		// "50.0%". Zero attempts gives 0.
		tp = (p_stats.twopa * 1f != 0)? (p_stats.twopm * 1f / (p_stats.twopa * 1f)) : 0;
		float td;
		td = (p_stats.threepa * 1f != 0)? p_stats.threepm * 1f / (p_stats.threepa * 1f) : 0;
		fLabel.text = (tp * 100).ToString("f1") + "%";
		tLabel.text = (td * 100).ToString("f1") + "%";
		bpLabel.text = (p_stats.block != 0)? (p_stats.block * 1f / (p_stats.games * 1f)).ToString("f1") : "0.0";
		spLabel.text = (p_stats.steal != 0)? (p_stats.steal * 1f / (p_stats.games * 1f)).ToString("f1") : "0.0";

		// Totals are shown raw. Rebounds are offensive plus defensive, and attempts are shown as
		// "made/attempted".
		ptsLabel.text = "" + p_stats.pts;
		astLabel.text = "" + p_stats.assist;
		rebLabel.text = "" + (p_stats.dRebound + p_stats.oRebound);
		fmaLabel.text = "" + p_stats.twopm + "/" + p_stats.twopa;
		tmaLabel.text = "" + p_stats.threepm + "/" + p_stats.threepa;
		blkLabel.text = "" + p_stats.block;
		stlLabel.text = "" + p_stats.steal;
	}
	public override void dispose()
	{
		base.dispose();
		m_selectCard = null;
		m_cards = null;
		m_card = null;
		m_cardChooseBtn = null;
		m_stats = null;
	}
}
