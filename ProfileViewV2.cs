/*
 * Shows the player's profile panel: level bar, coins, diamonds, energy meter, honor, fans, name
 * and VIP level, all read from the game's user. The constructor loads the layout, places the
 * shared ticker into its root, fills every label once, and binds the info and add icons to
 * navigation messages. update then reads the user again each frame, refreshing the counters and
 * tweening the energy meter only when the energy value changes.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using Boo.Lang;
using MiniJSON;
using UnityEngine;

[Serializable]
public class ProfileViewV2 : UIContainer
{
	private UILabel m_nameLabel;

	private UILabel m_vipLabel;

	private bool m_zeroCountdown;

	private UIMeterFill m_levelFill;

	private UIImage m_fansFill;

	private CoinCount m_coinCount;

	private CoinCount m_diamond;

	private UserLevelBar m_levelBar;

	private Game m_game;

	private long m_lastTime;

	private long m_time;

	private long m_switchTime;

	private UIMeterFill m_energyFill;

	private int m_prevEnergy;

	private CoinCount m_maxFansCount;

	private CoinCount m_maxCoinsCount;

	public ProfileViewV2(Game p_game, TickerBar p_ticker)
		: base(true)
	{
		m_switchTime = 5L;
		m_game = p_game;
		name = "profileRootV2";
		parseFile("UIData/ProfileViewV2");
		this._setupTicker(p_ticker);
		this._setupLocal();
		this._addListener();
	}

	private void _setupTicker(TickerBar p_ticker)
	{
		UIContainer uIContainer = getView("TickerRoot") as UIContainer;
		// The ticker takes the container's height so that it fits the slot.
		p_ticker.height = uIContainer.height;
		uIContainer.addElement(p_ticker);
	}

	private void _setupLocal()
	{
		UserV2 user = m_game.user;
		UIImage uIImage = getView("levelBar") as UIImage;
		UIMeterFill uIMeterFill = getView("levelFill") as UIMeterFill;
		UILabel uILabel = getView("level") as UILabel;
		UILabel uILabel2 = getView("levelMax") as UILabel;
		uIMeterFill.percent = 0f;
		m_levelBar = new UserLevelBar(uILabel, uIImage, uIMeterFill, user, m_game, uILabel2);
		// The bar gets the current exp before user.sumExp() runs, so any pending exp is folded in
		// after the bar has read the old value.
		m_levelBar.exp = user.exp;
		user.sumExp();
		addElement(m_levelBar);
		(getView("level") as UILabel).text = string.Empty + user.teamVo.level;
		(getView("honorCount") as UILabel).text = user.honor.ToString();
		Wallet wallet = user.wallet;
		m_coinCount = new CoinCount(getView("Coins") as UILabel);
		m_coinCount.value = wallet.igc;
		// The coin display starts at the stored amount and ticks up by addedIGC; e.g. 100 stored
		// and 20 added counts from 100 to 120. A sound plays when anything was added, and sumIGC
		// is called only after that.
		m_coinCount.tickToValue(wallet.igc + wallet.addedIGC);
		if (wallet.addedIGC > 0)
		{
			SoundManager.getInstance().play("coins3");
		}
		wallet.sumIGC();
		addElement(m_coinCount);
		m_energyFill = getView("energyFill") as UIMeterFill;
		// The int cast truncates the energy ratio: 30 of 60 gives 0, and 60 of 60 gives 1.
		m_prevEnergy = (int)((float)m_game.user.currEnergy * 1f / ((float)m_game.user.maxEnergy * 1f));
		m_energyFill.percent = m_prevEnergy;
		m_diamond = new CoinCount(getView("diamonds") as UILabel);
		m_diamond.value = user.wallet.diamond;
		m_nameLabel = getView("nameLabel") as UILabel;
		m_vipLabel = getView("vipLabel") as UILabel;
		m_nameLabel.text = user.teamVo.teamName;
		m_vipLabel.text = Localization.getString("TXT_LABEL_VIP") + user.vipLv;
		(getView("fansCount") as UILabel).text = string.Empty + m_game.user.fans.currFans;
		m_maxFansCount = new CoinCount(getView("maxFansCount") as UILabel);
		m_maxFansCount.value = m_game.user.fans.maxFans;
		(getView("maxFansCount") as UILabel).text = Localization.getString("TXT_MAX_FANS_COUNT") + m_maxFansCount.format(m_game.user.fans.maxFans.ToString());
		m_maxCoinsCount = new CoinCount(getView("maxCoinsCount") as UILabel);
		m_maxCoinsCount.value = m_game.user.wallet.maxCoins;
		(getView("maxCoinsCount") as UILabel).text = Localization.getString("TXT_MAX_COINS_COUNT") + m_maxCoinsCount.format(m_game.user.wallet.maxCoins.ToString());
	}

	private void _addListener()
	{
		UIButton uIButton = getView("levelInfoIcon") as UIButton;
		uIButton.addClickCallback(new ClickCallable<UIButton>(toUserInfo));
		UIButton uIButton2 = getView("energyAddIcon") as UIButton;
		uIButton2.addClickCallback(new ClickCallable<UIButton>(toEnergy));
		UIButton uIButton3 = getView("coinAddIcon") as UIButton;
		uIButton3.addClickCallback(new ClickCallable<UIButton>(toCurrency));
		UIButton uIButton4 = getView("diamondAddIcon") as UIButton;
		uIButton4.addClickCallback(new ClickCallable<UIButton>(toDiamond));
		(getView("fansInfoIcon") as UIButton).addClickCallback(new ClickCallable<UIButton>(toFans));
		(getView("honorInfoIcon") as UIButton).addClickCallback(new ClickCallable<UIButton>(toHonor));
	}

	private void toFans(UIButton p_button)
	{
		m_game.handleMessage(0, GameState.GOTO_FANSINFO);
	}

	private void toHonor(UIButton p_button)
	{
		m_game.handleMessage(0, GameState.GOTO_GOLDCUP);
	}

	private void toUserInfo(UIButton p_button)
	{
		m_game.handleMessage(0, GameState.GOTO_PERSONALINFO);
	}

	private void toCurrency(UIButton p_button)
	{
		// The store category is written to the shared BaseService.apiData before the store message
		// is sent.
		BaseService.apiData["storeCategory"] = 11;
		this.toStore();
	}

	private void toDiamond(UIButton p_button)
	{
		BaseService.apiData["storeCategory"] = 10;
		this.toStore();
	}

	private void toEnergy(UIButton p_button)
	{
		BuyEnergyPopup buyEnergyPopup = m_game.getUI().showScreenOver(UIScreenFactory.BUY_ENERGY_POPUP) as BuyEnergyPopup;
	}

	private void toRefreshEnergy(UIButton p_button)
	{
		System.Collections.Hashtable request = new System.Collections.Hashtable();
		request["userId"] = m_game.user.userId;
		ServiceLayer.getService().refreshEnergy(request, new CallableAction(refreshEnergy));
	}

	private void refreshEnergy(string jsonString)
	{
		// Decodes the energy refresh reply and reads statusCode under jsonResponse; only a code of
		// 0 passes the response map to syncEnergy, and other codes leave the user unchanged.
		System.Collections.Hashtable result = MiniJSON.MiniJSON.jsonDecode(jsonString) as System.Collections.Hashtable;
		System.Collections.Hashtable jsonResponse = result["jsonResponse"] as System.Collections.Hashtable;
		int statusCode = RuntimeServices.UnboxInt32(jsonResponse["statusCode"]);
		if (statusCode == 0)
		{
			System.Collections.Hashtable p_energyMap = jsonResponse["response"] as System.Collections.Hashtable;
			m_game.user.syncEnergy(p_energyMap);
		}
	}

	private void toStore()
	{
		m_game.handleMessage(0, GameState.GOTO_STORE);
	}

	public override void update()
	{
		base.update();
		UserV2 user = m_game.user;
		// Each update binds a new CoinCount to the diamonds label and gives it the current diamond
		// total.
		m_diamond = new CoinCount(getView("diamonds") as UILabel);
		m_diamond.value = user.wallet.diamond;
		(getView("honorCount") as UILabel).text = user.honor.ToString();
		Wallet wallet = user.wallet;
		m_coinCount.value = wallet.igc;
		int currEnergy = user.currEnergy;
		// The meter tweens only when energy has changed; storing the new raw value makes the next
		// frame skip the tween.
		if (currEnergy != m_prevEnergy)
		{
			float p_value = (float)user.currEnergy * 1f / ((float)user.maxEnergy * 1f);
			m_prevEnergy = user.currEnergy;
			m_energyFill.tweenFillTo(p_value);
		}
		(getView("energyAmount") as UILabel).text = string.Empty + m_game.user.currEnergy + " / " + m_game.user.maxEnergy;
		m_nameLabel.text = user.teamVo.teamName;
		m_vipLabel.text = Localization.getString("TXT_LABEL_VIP") + user.vipLv;
	}

	public virtual CoinCount coinCount
	{
		get
		{
			return m_coinCount;
		}
	}
}
