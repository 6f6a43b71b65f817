/*
 * Runs the mystery-card appraisal screen: the player pays a fixed coin price, optionally spends
 * one wish, and the server opens a card and returns one reward. The constructor builds the layout
 * and reads the widgets, setPageElement switches between the pre-appraisal and result views,
 * clickAppraise checks the local balance and card count before calling the service, and
 * onCallOpenFinish applies the response to the wallet, wish count and deck. The static
 * s_mysteriousCardInfo carries the remaining card count, which is shown on screen and overwritten
 * by each successful response.
 */
using System.Collections;
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;
using Boo.Lang;

[System.Serializable]
public class CardAppraiseScreen : UIEADBarWindow
{
	
	[System.NonSerialized]
	public static string s_mysteriousCardInfo;
	
	private LoadingScreen m_loadScreen;
	
	/// <summary>
	/// True when the next request should spend a wish; sent to the server as isBlessing.
	/// </summary>
	private bool m_withWish = false;
	/// <summary>
	/// Selects which of the two views setPageElement shows: false for the appraise controls, true
	/// for the reward result.
	/// </summary>
	private bool m_isAppraiseFinish = false;
	
	private UIImage m_checkBoxYes;
	private UIButton m_wishBtn;
	private UIButton m_appraiseBtn;
	private UILabel m_moneyLabel;
	private UILabel m_timesLabel;
	
	private UIButton m_cardBtn;
	private UIImage m_rewardImage;
	private UILabel m_appraiseResultLabel;
	private UILabel m_rewardNumLabel;
	private UIButton m_contentBG;//for click to next
	private UICard m_card;
	
	/// <summary>
	/// Coin cost of one appraisal, checked locally before the call and deducted locally after
	/// success.
	/// </summary>
	private int m_appraisePrice = 2000;
	
	public CardAppraiseScreen (Game p_game) : base(p_game)
	{
		parseFile ("UIData/CardAppraiseScreen");
		name = "CardAppraiseScreen";
		_setupLocal();
	}
	
	private void _setupLocal()
	{
		m_coins = new CoinCount(getView("coins") as UILabel);
		m_diamonds = new CoinCount(getView("diamonds") as UILabel);
		addElement(m_coins);
		addElement(m_diamonds);
		Wallet wallet = m_game.user.wallet;
		
		if(m_diamonds != null)
		{
			// Counters start at the current wallet values; refreshBottom later animates them from
			// old to new amounts.
			m_diamonds.value = wallet.diamond;
		}
		
		if(m_coins != null)
		{
			m_coins.value = wallet.igc;
		}

		m_checkBoxYes = getView("checkBoxYes") as UIImage;
		m_wishBtn = getView("wishBtn") as UIButton;
		m_appraiseBtn = getView("appraiseBtn") as UIButton;
		m_moneyLabel = getView("moneyLabel") as UILabel;
		m_timesLabel = getView("timesLabel") as UILabel;
		
		m_cardBtn = getView("cardBtn") as UIButton;
		m_rewardImage = getView("rewardImage") as UIImage;
		m_appraiseResultLabel = getView("appraiseResultLabel") as UILabel;
		m_rewardNumLabel = getView("rewardNumLabel") as UILabel;
		m_contentBG = getView("contentBG") as UIButton;
		m_card = getView("card") as UICard;
		
		setPageElement();
		
		m_appraiseBtn.addClickCallback(new UIButton.OnClick(clickAppraise));
		base.addReturnCallback (new UIWindowWithBar.ReturnCallback(toCardContorl));
	}
	
	private void setPageElement()
	{
		// Only ever switches the wish option on, so a player holding wishes gets it pre-selected;
		// it is switched off in clickWish or when wishes run out.
		if(m_game.user.wish > 0)
		{
			m_withWish = true;
		}

		m_checkBoxYes.visible = m_withWish;
		// Callbacks are wiped before re-adding, because this method runs again after every
		// appraisal and clickSure, and handlers would otherwise stack.
		m_wishBtn.wipeCallbacks();
		m_wishBtn.addClickCallback(new UIButton.OnClick(clickWish));
		
		m_cardBtn.visible = !m_isAppraiseFinish;
		m_appraiseBtn.visible = !m_isAppraiseFinish;
		m_wishBtn.visible = !m_isAppraiseFinish;
		
		m_rewardImage.visible = m_isAppraiseFinish;
		m_appraiseResultLabel.visible = m_isAppraiseFinish;
		m_card.visible = m_isAppraiseFinish;
		
		m_timesLabel.text = s_mysteriousCardInfo;
		
		if(m_isAppraiseFinish)
		{
			// In the result view, a tap anywhere on the background returns to the appraise
			// controls through clickSure.
			m_contentBG.wipeCallbacks();
			m_contentBG.addClickCallback(new UIButton.OnClick(clickSure));
		}
		else
		{
			m_contentBG.wipeCallbacks();
		}
	}
	
	private void clickAppraise(UIButton p_button)
	{
		int leftMoney = m_game.user.wallet.igc;
        ErrorPopup p_popup = null;
		
		// For example, 1500 coins against the price of 2000 shows the no-coins popup and sends no
		// request.
		if(m_appraisePrice > leftMoney)
		{
			// An existing error popup is reused if one is already open; otherwise a new one is
			// created.
			p_popup = (m_game.getUI().findOverScreenByName("errorPopup") as ErrorPopup);

			if(p_popup == null)
			{
				p_popup = new ErrorPopup (m_game, Localization.getString("TXT_LABEL_ERROR"), Localization.getString("TXT_ERROR_NOCOINS"), true);
			}
			
			p_popup.setButtonText(Localization.getString("TXT_LABEL_CLOSE"));
			m_game.getUI().overLayer.addElement(p_popup);
		}
		else if(s_mysteriousCardInfo == "0")
		{
			p_popup = (m_game.getUI().findOverScreenByName("errorPopup") as ErrorPopup);
			
			if(p_popup == null)
			{
				p_popup = new ErrorPopup (m_game, Localization.getString("TXT_LABEL_ERROR"), Localization.getString("TXT_NO_MYSTERIOUS_CARD"), true);
			}
			
			p_popup.setButtonText(Localization.getString("TXT_LABEL_CLOSE"));
			m_game.getUI().overLayer.addElement(p_popup);
		}
		else
		{
			Hashtable s_features = new Hashtable();
			s_features["userId"] = m_game.user.userId;
			// The bool is sent as its ToString form, "True" or "False".
			s_features["isBlessing"] = m_withWish.ToString();
			
			showLoadingSpinner();
			ServiceLayer.getService().openMysteriousCard(s_features, new ServiceCallback(onCallOpenFinish));
		}
	}
	
	private void onCallOpenFinish(string p_string)
	{
		closeLoadingSpinner();
		
		Hashtable polyJSONParseResult = MiniJSON.MiniJSON.jsonDecode(p_string) as Hashtable;
		Hashtable jsonResponse = polyJSONParseResult["jsonResponse"] as Hashtable;

		Hashtable response = jsonResponse["response"] as Hashtable;
		int i_statusCode = UnityBuiltins.parseInt(jsonResponse["statusCode"].ToString());

		if(i_statusCode == ServiceLayer.SERVER_SUCCESS)
		{
			//扣钱
			Wallet wallet = m_game.user.wallet;
			int oldMoney = wallet.igc;
			int oldDiamond = wallet.diamond;
			
			// The price is deducted on the client only after the server reports success;
			// refreshBottom then animates the counters down from the captured old values.
			wallet.addIGC(0 - m_appraisePrice);
			wallet.sumIGC();
			refreshBottom(oldMoney, oldDiamond);
			
			//扣祝福
			if(m_withWish)
			{
				m_game.user.wish = m_game.user.wish - 1;
				if(m_game.user.wish <= 0)
				{
					m_withWish = false;
				}
			}
			
			//奖励读取
			s_mysteriousCardInfo = response["totalMysteriousCards"].ToString();
			
			// Must run before the reward is applied, because setPageElement makes the reward image
			// and card visible, and the code below then hides whichever one the reward does not
			// use.
			m_isAppraiseFinish = true;
			setPageElement();
			
			string rewardCategory = null;
			int rewardNum = 0;
			string appraiseResultString = Localization.getString("TXT_APPRAISE_RESULT");
			DictionaryEntry pair = new DictionaryEntry();
			// Takes the first entry whose value is not 0 and whose key is not the count or a card
			// object. Hashtable order is unspecified, so this relies on the response having only
			// one nonzero reward. For example, coins 500 and diamonds 0 gives category "coins" and
			// number 500.
			foreach (object _pair_ in response)
			{
				pair = Caster.toDictionaryEntry(_pair_);
				if(!RuntimeServices.EqualityOperator(pair.Value, 0) && pair.Key.ToString() != "totalMysteriousCards" && pair.Key.ToString() != "gearCardVo" && pair.Key.ToString() != "playerCardVo")
				{		
					rewardCategory = pair.Key.ToString();
					rewardNum = RuntimeServices.UnboxInt32(pair.Value);
					break;
				}
			}
			UserPlayerCard playerCard = new UserPlayerCard ();
			UserGearCard gearCard = new UserGearCard ();
			// A card object overrides the scanned reward with a count of 1; if both are present,
			// the player card wins because it is checked last.
			if(response["gearCardVo"] != null)
			{
				rewardCategory = "gearCard";
				rewardNum = 1;
				gearCard.assignVo(response["gearCardVo"] as Hashtable);
				
				m_game.user.deck.addCard(response["gearCardVo"] as Hashtable);
			}
			if(response["playerCardVo"] != null)
			{
				rewardCategory = "playerCard";
				rewardNum = 1;
				playerCard.assignVo(response["playerCardVo"] as Hashtable);
				
				m_game.user.deck.addCard(response["playerCardVo"] as Hashtable);
			}
			
			m_rewardNumLabel.text = "x" + rewardNum;
			// The localized template has "Y" replaced by the count here and "X" replaced by the
			// reward name in the switch.
			appraiseResultString = appraiseResultString.Replace("Y", "x" + rewardNum);
			
			m_game.handleMessage(0, GameState.GET_DECK);
			
			//奖励增加
			int oldCoin = wallet.igc;
			// Balances are captured again after the price deduction, so the second refreshBottom
			// animates only the reward.
			int oldDiamond2 = wallet.diamond;
			
			m_card.visible = false;
			
			switch (rewardCategory)
			{
				case "boots":
					m_rewardImage.image = "Store/Store_Icon_Boost_Medium";
					m_game.user.boosts = m_game.user.boosts + rewardNum;
					
					appraiseResultString = appraiseResultString.Replace("X", Localization.getString("TXT_LABEL_BOOSTS"));
					break;
				case "coins":
					m_rewardImage.image = "Store/V2/shop_icon_coin";
					wallet.addIGC(rewardNum);
					wallet.sumIGC();
					
					appraiseResultString = appraiseResultString.Replace("X", Localization.getString("TXT_LABEL_COINS"));
					break;
				case "diamonds":
					m_rewardImage.image = "Store/V2/shop_icon_diamond";
					wallet.addDiamond(rewardNum);
					
					appraiseResultString = appraiseResultString.Replace("X", Localization.getString("TXT_BUTTON_DIAMOND"));
					break;
				case "playerCard":
					m_rewardImage.visible = false;
					m_card.visible = true;
					m_card.assignCard(playerCard, false); 
					
					appraiseResultString = appraiseResultString.Replace("X", "球员卡");
					break;
				case "gearCard":
					m_rewardImage.visible = false;
					m_card.visible = true;
					m_card.assignCard(gearCard, false); 
					
					appraiseResultString = appraiseResultString.Replace("X", "装备卡");
					break;
				default:
					break;
			}
			
			refreshBottom(oldCoin, oldDiamond2);
			
			m_appraiseResultLabel.text = appraiseResultString;
		}
		
		ErrorPopup v_popup = null;
		// These error branches run after the success block and show the same popups as the local
		// checks in clickAppraise.
		if(i_statusCode == ServiceLayer.SERVER_NO_COINS)
		{
			v_popup = (m_game.getUI().findOverScreenByName("errorPopup") as ErrorPopup);
			
			if(v_popup == null)
			{
				v_popup = new ErrorPopup (m_game, Localization.getString("TXT_LABEL_ERROR"), Localization.getString("TXT_ERROR_NOCOINS"), true);
			}
			
			v_popup.setButtonText(Localization.getString("TXT_LABEL_CLOSE"));
			m_game.getUI().overLayer.addElement(v_popup);
		}
		else if(i_statusCode == ServiceLayer.NO_MYSTERIOUS_CARD)
		{
			v_popup = (m_game.getUI().findOverScreenByName("errorPopup") as ErrorPopup);
			
			if(v_popup == null)
			{
				v_popup = new ErrorPopup (m_game, Localization.getString("TXT_LABEL_ERROR"), Localization.getString("TXT_NO_MYSTERIOUS_CARD"), true);
			}
			
			v_popup.setButtonText(Localization.getString("TXT_LABEL_CLOSE"));
			m_game.getUI().overLayer.addElement(v_popup);
		}
	}
	
	private void clickSure(UIButton p_button)
	{
		// Resets to the appraise controls; the remaining count shown is the one stored from the
		// last response.
		m_isAppraiseFinish = false;
		setPageElement();
	}
	
	private void clickWish(UIButton p_button)
	{
		if(m_withWish)
		{
			m_withWish = false;
			m_checkBoxYes.visible = m_withWish;
		}
		else if(m_game.user.wish > 0)
		{
			m_withWish = true;
			m_checkBoxYes.visible = m_withWish;
		}
		else 
		{
			// Shown when the player tries to turn the wish on while holding none.
			InfoPopup popup = (m_game.getUI().showScreenOver(UIScreenFactory.NOTICE_POPUP) as InfoPopup);
			popup.showIcon(false);
			popup.setContent(Localization.getString("TXT_CARD_NOWISH"));
		}
	}
	
	/// <summary>
	/// Return-bar callback: navigates to the card control screen and then disposes this window.
	/// </summary>
	private void toCardContorl()
	{
		m_game.handleMessage(0, GameState.GOTO_CARDCONTROL);
		dispose();
	}
	
	private void showLoadingSpinner()
	{
		UILayer p_ui = m_game.getUI();
		m_loadScreen = new LoadingScreen();
		p_ui.overLayer.addElement(m_loadScreen);
	}
	
	private void closeLoadingSpinner()
	{
		if(m_loadScreen!=null)
		{
			m_loadScreen.dispose();
			m_loadScreen = null;
		}
	}
	
	public override void dispose ()
	{
		base.dispose();
	}

	/// <summary>
	/// Sets each counter to its old value and then ticks it to the current wallet amount; coins
	/// tick only when the amount changed, while diamonds always tick.
	/// </summary>
	private void refreshBottom(int p_oldCoin, int p_oldDiamond)
	{
		Wallet wallet = m_game.user.wallet;
		
		if(m_diamonds != null)
		{
			m_diamonds.value = p_oldDiamond;
			m_diamonds.tickToValue(wallet.diamond);
		}
		
		if(m_coins != null)
		{
			m_coins.value = p_oldCoin;

			if(wallet.igc != p_oldCoin)
			{
				m_coins.tickToValue(wallet.igc);

			}

		}
	}
}
