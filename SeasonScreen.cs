using System;

/// <summary>
/// The league match screen before a game: the player's team against the league's next opponent
/// (user.nextOpponent, which GET_LEAGUENPCINFO fills), the energy a match costs, and the buttons to
/// play ("gameButton"), compare the teams ("compareButton") and buy a clock reset
/// ("clockResetBtn"). The tutorial finds it by the name "SeasonScreen".
/// </summary>
[Serializable]
public class SeasonScreen : UIWindowWithBar
{
	private Match m_match;

	public SeasonScreen(Game p_game) : base(p_game)
	{
		parseFile("UIData/SeasonScreen");
		name = "SeasonScreen";
		_setupLocal();
	}

	private void _setupLocal()
	{
		addReturnCallback(new ClickCallable(toPrev));
		// The away team is set from the league opponent before the teams are read.
		m_game.user.usePvpOpponent(false);
		m_match = m_game.getMatch();
		var homeVo = m_match.homeTeam.vo;
		var awayInfo = m_game.user.nextOpponent;
		// The home rating is the current lineup's, as on the PvP start screen.
		if (null != m_game.user.deck.lineup)
		{
			homeVo.rating = m_game.user.deck.lineupRating;
		}
		(getView("userLogo") as UIImage).image = "Logo/a" + homeVo.logoId;
		(getView("awayLogo") as UIImage).image = "Logo/a" + awayInfo.logoId;
		(getView("userName") as UILabel).text = homeVo.teamName.ToUpper();
		(getView("awayName") as UILabel).text = awayInfo.teamName.ToUpper();
		(getView("homeRatingLabel") as UILabel).text = "" + homeVo.rating;
		(getView("awayRatingLabel") as UILabel).text = "" + awayInfo.rating;
		(getView("energyLabel") as UILabel).text = "" + m_game.user.energySpend;
		if (null != m_game.user.currentLeague)
		{
			(getView("leagueName") as UILabel).text = m_game.user.currentLeague.leagueName;
		}
		(getView("gameButton") as UIButton).addClickCallback(new ClickCallable<UIButton>(toGame));
		(getView("compareButton") as UIButton).addClickCallback(new ClickCallable<UIButton>(compareTeam));
		(getView("clockResetBtn") as UIButton).addClickCallback(new ClickCallable<UIButton>(buyClockReset));
	}

	/// <summary>
	/// Back to the screen the match was started from (startMatchState, the world map by default).
	/// </summary>
	private void toPrev()
	{
		string prev = m_game.user.startMatchState;
		m_game.handleMessage(GameState.MSG_CHANGE_STATE, null != prev ? prev : GameState.GOTO_WORLDMAP);
	}

	private void compareTeam(UIButton p_button)
	{
		CompareTeamScreen compareTeamScreen = m_game.getUI().showScreenOver((int)UIScreen.CompareTeamScreen) as CompareTeamScreen;
		compareTeamScreen.initForLeagueMatch();
	}

	private void buyClockReset(UIButton p_button)
	{
		m_game.getUI().showScreenOver(UIScreenFactory.SEASON_BUY_CLOCK_POPUP);
	}

	/// <summary>
	/// A league match needs energySpend energy; the energy is only checked here, the match start
	/// spends it.
	/// </summary>
	private void toGame(UIButton p_button)
	{
		if (m_game.user.currEnergy >= m_game.user.energySpend)
		{
			m_match.isTournament = false;
			m_match.isPvp = false;
			m_game.startMatch();
			dispose();
		}
		else
		{
			ErrorPopup2 dialog = m_game.getUI().showScreenOver(UIScreenFactory.ERROR_POPUP) as ErrorPopup2;
			dialog.setContent(Localization.getString("TXT_LABEL_NOMOREENERGY"));
			dialog.setButton(Localization.getString("TXT_BUTTON_BACK"));
		}
	}

	public override void dispose()
	{
		base.dispose();
		m_match = null;
	}
}
