/*
 * Sets up the PVP pre-match screen from the current match, the user's next opponent and the
 * match's league info, and either starts the match or goes back. _setupLocals marks the PVP
 * opponent as used and fills both teams' labels. It copies the opponent id from the league info
 * onto nextOpponent and adds a bottom-bar button that pays for another search. toGame then sends
 * that same nextOpponent id as opponentId in BaseService.apiData before starting the match.
 * revengeMatchId decides where toPrev returns to, and searchAgain clears it.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class PVPScreenStart : UIWindowWithBar
{
	/// <summary>
	/// Energy cost of one PVP match; it is shown in energyLabel and checked against currEnergy in
	/// toGame.
	/// </summary>
	private int pvpEnergySpend =  2;
	
    private UIButton m_gameButton;

	private Match m_match;
		
	public PVPScreenStart (Game p_game):base(p_game)
	{
		
		this.parseFile ("UIData/ScreenPVPStart");
		name = "PVPScreenStart";
		
		_setupLocals();
	}
	
	private void _setupLocals()
	{
		addReturnCallback(new ClickCallable(toPrev));
		
		m_game.user.usePvpOpponent(true);

		
		m_match = m_game.getMatch();
		var homeTeam = m_match.homeTeam;
		var awayTeam = m_match.awayTeam;
		var awayInfo = m_game.user.nextOpponent;
		var homeTeamName = homeTeam.vo.teamName;
		var awayTeamName = awayInfo.teamName;
		m_gameButton = getView("gameButton") as UIButton;
		m_gameButton.addClickCallback(new ClickCallable<UIButton>(toGame));
		

		string homeLogoId = "Logo/a"+homeTeam.vo.logoId;
		(getView("userLogo") as UIImage).image = homeLogoId;
		
		var awayLogoId = "Logo/a"+awayInfo.logoId;
		(getView("awayLogo") as UIImage).image = awayLogoId;

		(getView("userName") as UILabel).text = homeTeamName.ToUpper();
		(getView("awayName") as UILabel).text = awayTeamName.ToUpper();
		var userDeck = m_game.user.deck;
		var lineup = userDeck.lineup;
		// With a lineup, the home rating is replaced by the deck's lineup rating before
		// homeRatingLabel is written, so the label shows the deck value.
		if(null!=lineup){			
			var calcRating = userDeck.lineupRating;
			homeTeam.vo.rating = calcRating;
		}
		
		(getView("energyLabel") as UILabel).text = ""+pvpEnergySpend;
		(getView("compareButton1") as UIButton).addClickCallback(new ClickCallable<UIButton>(compareTeam));
		(getView("compareButton2") as UIButton).addClickCallback(new ClickCallable<UIButton>(compareTeam));
		
		m_match.difficult = MatchDifficult.Normal;

		var leagueInfoVo = m_game.getMatch().leagueInfoVo;
		
		var coinsLabel = getView("coinsLabel") as UILabel;
		coinsLabel.text = leagueInfoVo["coins"].ToString();

		var cupsLabel = getView("cupsLabel") as UILabel;
		cupsLabel.text = leagueInfoVo["cups"].ToString();
		
		var fansLabel = getView("fansLabel") as UILabel;
		fansLabel.text = leagueInfoVo["fans"].ToString();
		
		// Overwrites the opponent's userId with the league info id; toGame sends this value as
		// opponentId.
		awayInfo.userId = leagueInfoVo["opponentId"].ToString();
	
		
		(getView("homeRatingLabel") as UILabel).text =  ""+m_match.homeTeam.vo.rating;
		(getView("homeOffenseLabel") as UILabel).text = m_match.homeTeam.offensivePlayName.ToLower();
		(getView("homeDefenseLabel") as UILabel).text = m_match.homeTeam.defensivePlayName.ToLower();
			
		(getView("awayRatingLabel") as UILabel).text = ""+awayInfo.rating;
		(getView("awayOffenseLabel") as UILabel).text = m_match.awayTeam.offensivePlayName.ToLower();
		(getView("awayDefenseLabel") as UILabel).text = m_match.awayTeam.defensivePlayName.ToLower();
		
		var uc = getView("barContainer") as UIContainer;
		// Without a barContainer view, no search-again button is added.
		if(null!=uc){

			var tempuc = UIContainer.loadFile("UIData/BottomBarButton");
			var barButton = UIContainer.createUI(tempuc, true, false) as UIButton;
			uc.addElement(barButton);
			// After positioning, child 1 gets the group's search price and child 2 the localized
			// caption, so the BottomBarButton layout needs labels at those indexes.
			barButton.refreshPosition();	
			
			((barButton.children[1]) as UILabel).text = PVPScreen.SEARCH_EXPENSE[ m_game.user.pvpGroup-1 ].ToString();
			((barButton.children[2]) as UILabel).text = Localization.getString("TXT_KEEP_SEARCH");
			barButton.addClickCallback( new ClickCallable(searchAgain) );
			
		}
		
	}
	
	private void searchAgain()
	{
		var userCoins = m_game.user.wallet.igc;
		var expense = (int)PVPScreen.SEARCH_EXPENSE[ m_game.user.pvpGroup-1 ];
		

		// Uses the same coin check as PVPScreen.toPVP. On success revengeMatchId is cleared, so a
		// later toPrev goes to the search screen instead of the defense report.
		if( expense > userCoins )
		{
			var popup = m_game.getUI().showScreenOver(UIScreenFactory.ENHANCE_POPUP) as EnhanceErrorPopup;
			popup.setMessage("TXT_ERROR_NOCOINS", new UnityScript.Lang.Array(new string[]{""}));
			popup.setTitle(Localization.getString("TXT_TITLE_ERRORNOCOINS"));
			popup.storeCategory = Store.CATEGORY_IGC;
			return;
		}else
		{	
			m_game.user.revengeMatchId = null;
			m_game.handleMessage( 0, GameState.GOTO_PVP_START );
		}
	}
	
	private void toPrev()
	{
		
		// A null revengeMatchId returns to the search screen. Otherwise the defense report type
		// and message index are preset, the id is cleared, and the state changes to GOTO_DEFENSE.
		if( m_game.user.revengeMatchId == null)
		{
			m_game.handleMessage( 0, GameState.SCREEN_PVP_SEARCH );	
		}else{
			// apiData is cleared first so it holds only the battle report type.
			BaseService.apiData.Clear();
			BaseService.apiData["battleReportType"] = MessageScreen.BATTLE_TYPE_DEFENSE;
			MessageScreen.s_defaultIndex = MessageScreen.DEFENSE_INDEX;
	
			m_game.user.revengeMatchId = null;	
		
			m_game.gameController.changeState( GameState.GOTO_DEFENSE );
			dispose();
		}
			
			
	}
	
	private void compareTeam (UIButton p_button)
	{		
		// Both compare buttons share this handler, and the clicked button is not used.
		var compareTeamScreen = m_game.getUI().showScreenOver((int)UIScreen.CompareTeamScreen) as CompareTeamScreen;
		
		compareTeamScreen.initForPVPMatch();
	}
	


	public override void update (){ 	base.update();	}
	
	public override void dispose ()
	{
	
		base.dispose();

		
	}
	
	private void toGame(UIButton p_button) { 
				
		// With a cost of 2, a user with 2 energy can start and a user with 1 gets the no-energy
		// dialog.
		var enoughEnergy = m_game.user.currEnergy >= pvpEnergySpend;
		
		if(enoughEnergy) {
		
			m_match.isTournament =false;
			m_match.isPvp = true;
			// apiData is cleared so it carries only the opponent id into startMatch.
			BaseService.apiData.Clear();
			BaseService.apiData["opponentId"] = m_game.user.nextOpponent.userId;
			
			m_game.startMatch();
			dispose();
		}else
		{
			var dialog = m_game.getUI().showScreenOver(UIScreenFactory.ERROR_POPUP) as ErrorPopup2;
			dialog.setContent( Localization.getString("TXT_LABEL_NOMOREENERGY") );
			dialog.setButton( Localization.getString("TXT_BUTTON_BACK") );	
		}
	}

	public override void toLanding(){
		base.toLanding();
	}
}
