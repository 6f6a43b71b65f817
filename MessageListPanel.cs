/*
 * Shows the player's messages in a vertical swipe list and handles viewing one and claiming its
 * gift. dataBack fills each row's title, summary, and view and obtain buttons. View opens a detail
 * popup over the message screen. Obtain calls the pickItem service and, on success, applies the
 * returned cards, coins, diamonds and boosts to the user, then shows a reward popup whose button
 * reloads the message tab through MessageScreen.stimulateTabClicked(0).
 */
using System;
using System.Collections;
using System.Linq;

[Serializable]
public class MessageListPanel : UIContainer
{
	private Game m_game;
	private UISwipeListVertical m_swipeList;

	public MessageListPanel(Game p_game, UnityScript.Lang.Array p_messages) : base(true)
	{
		m_game = p_game;
		parseFile("UIData/MessageListPanel");
		name = "messageListPanel";
		this.setupLocal();
		this.updateSwipeWithData(p_messages);
	}

	private void setupLocal()
	{
		m_swipeList = getView("messageSwipeList") as UISwipeListVertical;
	}

	private void updateSwipeWithData(UnityScript.Lang.Array p_messages)
	{
		if (p_messages.length > 0) {
			m_swipeList.reset();
			m_swipeList.data = p_messages;
			m_swipeList.callback = new ListRowCallable(dataBack);
			m_swipeList.draw();
		}
	}

	private void dataBack(System.Collections.Hashtable p_object, int p_set, int p_index)
	{
		var entry = p_object;
		// Suffix that picks this row's views out of the list, e.g. ".0,2" for set 0, index 2.
		var key = string.Concat(".", p_set, ",", p_index);
		var title = (string)entry["title"];
		var summary = (string)entry["summary"];
		var giftRecordId = 0;
		var messageTitle = m_swipeList.getView("messageTitle" + key) as UILabel;
		var messageSummary = m_swipeList.getView("messageSummary" + key) as UILabel;
		var viewBtn = m_swipeList.getView("viewBtn" + key) as UIButton;
		var obtainBtn = m_swipeList.getView("obtainBtn" + key) as UIButton;
		var obtainedBtn = m_swipeList.getView("obtainedBtn" + key) as UIButton;
		// Both gift buttons start hidden, so a row without a giftRecordId shows neither.
		obtainBtn.visible = false;
		obtainedBtn.visible = false;
		if (!string.IsNullOrEmpty(title) && title.Trim() != string.Empty)
			messageTitle.text = (title.Length <= 14) ? title : title.Substring(0, 14) + "...";
		if (summary != null && summary.Trim() != string.Empty)
		{
			// Same cut at 44 characters for the summary.
			summary = (summary.Length <= 44) ? summary : summary.Substring(0, 44) + "...";
			messageSummary.text = summary;
		}
		if (entry["giftRecordId"] != null)
		{
			giftRecordId = int.Parse(entry["giftRecordId"].ToString());
			// A positive id marks an unclaimed gift and shows the obtain button; -1 marks a
			// claimed one and shows the obtained button; 0 shows neither.
			obtainBtn.visible = (giftRecordId > 0);
			obtainedBtn.visible = (giftRecordId == -1);
		}
		viewBtn.wipeCallbacks();
		viewBtn.addClickCallback ((UIButton p_button) => onViewMessageDetailClicked (entry));
		obtainBtn.wipeCallbacks();
		// The obtain handler gets both buttons of this row so it can swap them without looking
		// them up again.
		obtainBtn.addClickCallback((UIButton p_button) => onViewGiftObtainedClicked(entry, obtainBtn, obtainedBtn));
	}

	private void onViewMessageDetailClicked(System.Collections.Hashtable p_entry)
	{
		var overLayer = m_game.getUI().currentLayer;
		var popup = null as MessageDetailPopup;

		// Hides the content panel, and the swipe list with it, behind the detail popup; closing
		// the popup shows the panel again.
		var messageScreen = overLayer.getChildBy("messageScreen") as MessageScreen;
		if (messageScreen != null) messageScreen.showContentPanel(false);
		popup = m_game.getUI().showScreenOver(UIScreenFactory.MESSAGE_DETAIL_POPUP) as MessageDetailPopup;
		popup.updateMessage(p_entry);
	}

	private void onViewGiftObtainedClicked(System.Collections.Hashtable p_entry,UIButton p_obtainBtn, UIButton p_obtainedBtn)
	{
		// The buttons are swapped and the handler removed before the request, so further taps on
		// this row send no second claim.
		p_obtainBtn.wipeCallbacks();
		p_obtainBtn.visible = false;
		p_obtainedBtn.visible = true;
		var apiData = new System.Collections.Hashtable();
		var giftRecordId = int.Parse(p_entry["giftRecordId"].ToString());
		apiData["userId"] = m_game.user.userId;
		apiData["giftRecordId"] = giftRecordId;
		ServiceLayer.getService().pickItem(apiData, _onGiftObtainedCallBack);
	}

	private void _onGiftObtainedCallBack(string p_data)
	{
		var jsonData = MiniJSON.MiniJSON.jsonDecode(p_data) as Hashtable;
		// jsonResponse holds statusCode and, on success, the response table read below.
		var jsonResponse = jsonData["jsonResponse"] as Hashtable;
		var info = null as InfoPopup;
		var statusCode = int.Parse(jsonResponse["statusCode"].ToString());
		if (statusCode == ServiceLayer.SERVER_SUCCESS)
		{
			var messageScreen = (MessageScreen)m_game.getUI().findScreenByName("messageScreen");
			var response = jsonResponse["response"] as Hashtable;
			var rewards = new System.Collections.Hashtable();
			//Cards
			var deck = m_game.user.deck;
			UnityScript.Lang.Array gearCardVos = (response["gearCardVos"] as ArrayList).ToArray();
			UnityScript.Lang.Array playerCardVos = (response["playerCardVos"] as ArrayList).ToArray();
			// Gear and player cards are added to the deck together, and each new card's id is
			// entered in the deck's new-card table.
			var cardsVos = gearCardVos.Concat(playerCardVos);
			deck.size += int.Parse(response["totalDeckSpace"].ToString());
			var cards = new UnityScript.Lang.Array();
			var newCards = deck.newCards;
			for (var i = 0; i < cardsVos.length; i++)
			{
				var vo = cardsVos[i] as Hashtable;
				var card = deck.addCard(vo);
				cards.push(card);
				newCards[card.id] = card.id;
			}
			rewards[RewardType.Cards] = cards;

			//Coin
			var coin = int.Parse(response["coin"].ToString());
			// The server sends the new coin total, so the reward is the difference from the local
			// wallet, taken before the wallet is updated: a total of 1500 against a wallet of 1200
			// gives 300.
			var rewardCoin = coin - m_game.user.wallet.igc;
			rewards[RewardType.RewardCoins] = rewardCoin;
			m_game.user.wallet.addIGC(rewardCoin);

			m_game.user.wallet.sumIGC();
			
			//Diamond
			var diamond = int.Parse(response["diamond"].ToString());
			var rewardDiamond = diamond - m_game.user.wallet.diamond; 
			m_game.user.wallet.addDiamond(rewardDiamond);
			rewards[RewardType.RewardDiamond] = rewardDiamond;
			//Boosts
			var boosts = int.Parse(response["remainBoosts"].ToString());
			// Boosts are set to the server total directly; the difference is kept only for the
			// reward popup.
			var rewardBoosts = boosts - m_game.user.boosts;
			m_game.user.boosts = boosts;
			rewards[RewardType.RewardBoosts] = rewardBoosts;
			// The popup's button reloads the messages tab, which also ticks the screen's counters
			// up to the new wallet values.
			AnimationUtil.showRewardPopup(m_game, false,
			                              (UIButton p_button) => messageScreen.stimulateTabClicked(0),
			                              rewards);
		}
		else
		{
			// Any status other than success shows a notice; the row keeps showing the obtained
			// button.
			info = m_game.getUI().showScreenOver(UIScreenFactory.NOTICE_POPUP) as InfoPopup;
			info.setContent(Localization.getString("TXT_GIFT_OBTAIN_FAIL"));
		}
	}

	public override void dispose()
	{
		base.dispose ();
		m_game = null;
		m_swipeList = null;
	}
}
