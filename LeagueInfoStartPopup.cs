/*
 * Shows a league's details before a match and routes the player onward. The details come from the
 * leagueInfo entry of BaseService.apiData: the pass reward, the match coin, experience and card
 * rewards, and the energy cost. _setupLocal fills the views, wires the progress button according
 * to league type, and wires the start button to startMatch. startMatch either switches to the
 * season state when the user has enough energy or offers an energy purchase through a confirm
 * popup. The navigation paths dispose the popup after sending their game-state message.
 */
using System;
using System.Collections;
using Boo.Lang;
#pragma warning disable 109
[Serializable]
public class LeagueInfoStartPopup : UIWindowWithBar
{
	private BaseLeagueInfoVo m_leagueInfoVo;

	private ICallable m_onWindowClose;

	private Hashtable m_leagueData;

	public LeagueInfoStartPopup(Game p_game)
		: base(p_game)
	{

		m_leagueData = (Hashtable)BaseService.apiData["leagueInfo"];

		m_leagueInfoVo = new BaseLeagueInfoVo();
		showPolish = false;
		parseFile("UIData/LeagueInfoStartPopup");
		name = "LeagueInfoStartPopup";

		_setupLocal();
	}

	public override void update()
	{
		base.update();
	}

	private void _setupLocal()
	{
		UIButton backgroundButton = getView("screenBackground") as UIButton;
		backgroundButton.alpha = 0.01f;

		UIImage typeLogo = getView("typeLogo") as UIImage;
		UIResizeLabel leagueTypeLabel = getView("leagueTypeLabel") as UIResizeLabel;
		UIRewardCard rewardCardView = getView("rewardcard") as UIRewardCard;
		UILabel bestPassLabel = getView("bestPassLabel") as UILabel;
		UILabel ratingLabel = getView("ratingLabel") as UILabel;
		UILabel leagueDisLabel = getView("leagueDisLabel") as UILabel;
		UIButton progressButton = getView("progressBtn") as UIButton;
		UIButton startButton = getView("startButton") as UIButton;
		UILabel matchCoinLabel = getView("matchCoinLabel") as UILabel;
		UILabel matchExpLabel = getView("matchExpLabel") as UILabel;
		UILabel energyLabel = getView("energyLabel") as UILabel;
		UILabel matchCardRewardLabel = getView("matchCardRewardLabel") as UILabel;

		Hashtable leagueInfo = m_leagueData["leagueInfoVo"] as Hashtable;
		m_leagueInfoVo.assignVo(leagueInfo);

		// matchCoins and matchExp come straight from the raw leagueInfoVo table rather than from
		// the value object.
		matchCoinLabel.text = leagueInfo["matchCoins"].ToString();
		matchExpLabel.text = leagueInfo["matchExp"].ToString();

		RewardCard rewardCard = new RewardCard();
		Hashtable passReward = m_leagueData["passRewardVo"] as Hashtable;
		rewardCard.assignVo((Hashtable)passReward["rewardCardVo"]);
		rewardCardView.assignCard(rewardCard);

		string colorStart = "<color=#F1B803> ";
		string colorEnd = " </color>";
		bestPassLabel.text = Localization.getString("TXT_LEBEL_BESTPASS") + colorStart + m_leagueInfoVo.bestPassRecord + colorEnd + Localization.getString("TXT_LEBEL_BESTPASS1");
		ratingLabel.text = Localization.getString("TXT_LABEL_TEAMRATING") + colorStart + BaseLeagueInfoVo.LEAGUERATING[m_leagueInfoVo.leagueId] + colorEnd;

		// A second RewardCard, filled from matchRewardCardVo, names the per-match card; its tier
		// indexes TIER_COLOR to pick the label color.
		rewardCard = new RewardCard();
		rewardCard.assignVo((Hashtable)m_leagueData["matchRewardCardVo"]);
		matchCardRewardLabel.text = Localization.getString("TXT_REWARD_CARD") + "：" + rewardCard.name;
		matchCardRewardLabel.textColor = ColorUtility.TIER_COLOR[rewardCard.tier];

		// The label shows energySpend, the same amount startMatch compares with currEnergy.
		energyLabel.text = m_game.user.energySpend.ToString();
		leagueDisLabel.text = Localization.getString("TXT_LABEL_LEAGUE_INFO_" + m_leagueInfoVo.leagueId);

		// Ids below 7 swap in the global league logo; other ids keep the layout's image.
		if (7 > m_leagueInfoVo.leagueId)
		{
			typeLogo.image = "League/logo_global-leage";
		}

		// Only season and playoff leagues get a progress handler; any other type leaves the button
		// without one.
		if (BaseLeagueInfoVo.LEAGUE_SEASON == m_leagueInfoVo.leagueType)
		{
			progressButton.addClickCallback(new CallableAction(toProgress));
		}
		else if (BaseLeagueInfoVo.LEAGUE_PLAYOFF == m_leagueInfoVo.leagueType)
		{
			progressButton.addClickCallback(new CallableAction(toPlayoffProgress));
		}

        // Spaces out the name, so "ABC" becomes "A B C". The last character is added after the
        // loop to avoid a trailing space, so the name must be non-empty.
        string leagueName = m_leagueInfoVo.leagueName;
        string spacedName = string.Empty;
        for (int i = 0; i < leagueName.Length - 1; i++)
        {
            spacedName += leagueName[i] + " ";
        }
        spacedName += leagueName[leagueName.Length - 1];
        leagueTypeLabel.text = spacedName;

		startButton.addClickCallback(new CallableAction(startMatch));
	}

	/// <summary>
	/// Runs from the confirm popup's callback; this popup is not disposed here.
	/// </summary>
	private void buyEnergy()
	{
		BuyEnergyPopup buyEnergyPopup = m_game.getUI().showScreenOver(UIScreenFactory.BUY_ENERGY_POPUP) as BuyEnergyPopup;
		buyEnergyPopup.isToLanding = true;
	}

	private void toBuyDiamond()
	{
		// Because apiData is cleared first, the store state receives only storeCategory.
		BaseService.apiData.Clear();
		BaseService.apiData["storeCategory"] = 10;
		m_game.handleMessage(0, GameState.GOTO_STORE);
		dispose();
	}

	private void startMatch()
	{
		// Energy equal to the cost is enough, e.g. 5 current against 5 spent starts the match.
		if (m_game.user.currEnergy >= m_game.user.energySpend)
		{
			m_game.user.startMatchState = GameState.GOTO_WORLDMAP;
			m_game.handleMessage(0, GameState.GOTO_SEASON);
			WorldMapScreen.s_selectLeagueId = m_leagueInfoVo.leagueId;
			// dispose() comes last because it nulls m_game and m_leagueInfoVo, which the lines
			// above still read.
			dispose();
		}
		else
		{
			ConfirmPopup confirmPopup = m_game.getUI().showScreenOver(UIScreenFactory.CONFIRM_POPUP) as ConfirmPopup;
			string text = Localization.getString("TXT_LABEL_BUYENERGY");
			confirmPopup.setText(Localization.getString("TXT_LABEL_TIPS"), text);
			confirmPopup.setButtonText(Localization.getString("TXT_LABEL_STOREBUY1"), Localization.getString("TXT_BUTTON_CANCEL"));
			confirmPopup.addCallback(new CallableAction(buyEnergy));
		}
	}

	private void toProgress()
	{
		// apiData is cleared and given only the league id before the message, so no keys from
		// earlier screens go along with it.
		BaseService.apiData.Clear();
		BaseService.apiData["leagueId"] = m_leagueInfoVo.leagueId;
		m_game.handleMessage(0, GameState.GET_REGULARLEAGUE);
		dispose();
	}

	private void toPlayoffProgress()
	{
		// Same as toProgress, but sends the playoff state.
		BaseService.apiData.Clear();
		BaseService.apiData["leagueId"] = m_leagueInfoVo.leagueId;
		m_game.handleMessage(0, GameState.GET_PLAYOFFLEAGUE);
		dispose();
	}

	/// <summary>
	/// Refills the value object from new data without rerunning _setupLocal, so the views keep
	/// their earlier text.
	/// </summary>
	public virtual void setData(Hashtable p_leagueData)
	{
		m_leagueData = p_leagueData;
		Hashtable leagueInfo = m_leagueData["leagueInfoVo"] as Hashtable;
		m_leagueInfoVo.assignVo(leagueInfo);
	}

	/// <summary>
	/// Wraps the caller's callback so that on return it runs with an empty argument array and then
	/// this popup is disposed.
	/// </summary>
	public override void addReturnCallback(ICallable p_closeCallback)
	{
		base.addReturnCallback(new CallableAction(delegate()
		{
			p_closeCallback.Call(new object[0]);
			dispose();
		}));
	}

	public override void dispose()
	{
		base.dispose();
		m_leagueData = null;
		// m_game is nulled here too, so any later call that reads it meets a null reference.
		m_game = null;
		m_onWindowClose = null;
		m_leagueInfoVo = null;
	}
}
